/*
 * Saves a transfer between two customer accounts through a single stored procedure call. It checks
 * the transfer permission, then reads the caller's user name and branch from the claims. With a
 * RefNo, it loads the movement rows already stored under that reference and passes their ids so
 * the procedure can update them. Without one, it generates a fresh GUID reference. A
 * ForbiddenException propagates to the caller, while any other exception becomes a Fail response
 * with a fixed message that drops the exception details.
 */
using ZensaRo.Application.Exceptions;
using ZensaRo.Application.Models;
using ZensaRo.Application.Models.Customer.Entity;
using ZensaRo.Application.Services;
using ZensaRo.Domain.Interfaces;
using MediatR;
using Microsoft.AspNetCore.Http;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace ZensaRo.Application.Features.Customer.CreateCustomerTransfer
{
    public class CreateCustomerTransferRequestHandler : IRequestHandler<CreateCustomerTransferRequest, Response<CreateCustomerTransferResponse>>

    {
        private IStoredProcedureRepository _storedProcedureRepository;
        private IHttpContextAccessor _contextAccessor;
        private UserPermissionService _permission;

        public CreateCustomerTransferRequestHandler(IStoredProcedureRepository storedProcedureRepository, IHttpContextAccessor contextAccessor, UserPermissionService permission)
        {
            _storedProcedureRepository = storedProcedureRepository;
            _contextAccessor = contextAccessor;
            _permission = permission;
        }

        public async Task<Response<CreateCustomerTransferResponse>> Handle(CreateCustomerTransferRequest request, CancellationToken cancellationToken)
        {
            try
            {

                // 1. Yetki kontrolü
                if (!_permission.UserPermissions.CariVirman)
                {
                    throw new ForbiddenException();
                }

                // 2. Kullanıcı/branch bilgileri
                var _UserName = ClaimsExtensions.GetUserName(_contextAccessor.HttpContext.User);
                // The branch claim arrives as a string and is parsed further down only when the
                // request gives no SubeId.
                var _branchId = ClaimsExtensions.GetBranchId(_contextAccessor.HttpContext.User);
             

                // A value of 0 means no existing movement was found, and these keys are then left
                // out of the procedure parameters.
                var customertranId1=0;
                var customertranId2=0;
                if (!String.IsNullOrEmpty(request.RefNo))
                {
                    var checkParam = new Dictionary<string, object>
                {
                    { "RefNo", request.RefNo}
                };

                    // Fetches the movement rows already stored under this reference number.
                    var refresults = await _storedProcedureRepository.ExecuteQueryAsync<CariVirmanHareketi>("p_CariVirmanHareketiGetirs", checkParam);

                    if (refresults != null && refresults.Data != null && refresults.Data.Any())
                    {
                        // The first row fills customertranId1, and every later row overwrites
                        // customertranId2. With three rows, the third row's id wins. A null
                        // CariHareketleriID becomes 0, so it is not sent.
                        var count = 0;
                        foreach (var item in refresults.Data)
                        {
                            if (count == 0)
                            {
                                customertranId1 = item.CariHareketleriID ?? 0;
                            }
                            else
                            {
                                customertranId2 = item.CariHareketleriID ?? 0;
                            }
                            count++;
                        }
                    }

                }
                else
                {
                    // The request is given a new GUID reference, so this transfer can be found
                    // later by RefNo.
                    request.RefNo = System.Guid.NewGuid().ToString();
                }



                // An explicit SubeId wins. Otherwise a numeric claim is parsed, and anything else
                // becomes 0. Examples: SubeId 3 gives 3; SubeId null with claim "7" gives 7;
                // SubeId null with an empty or non-numeric claim gives 0.
                var branchId = request.SubeId ?? (string.IsNullOrEmpty(_branchId) || !int.TryParse(_branchId, out int tempBranchId) ? 0 : tempBranchId);

                // Kullanici falls back to the claim user name, a null Aciklama is sent as an empty
                // string, and RefNo is either the caller's or the generated GUID.
                var saveParams = new Dictionary<string, object>
                {
                   { "ID", request.Id},
    { "SubeID", branchId },
    { "KaynakCari", request.KaynakCari },
    { "HedekCari", request.HedekCari },
    { "BA", request.BA },
    { "Tutar", request.Tutar },
    { "Tarih", request.Tarih },
    { "Kullanici", string.IsNullOrEmpty(request.Kullanici) ? _UserName : request.Kullanici },
    { "Aciklama", request.Aciklama ?? string.Empty },
    { "RefNo",  request.RefNo}
};

                // The movement id keys are added only when the RefNo lookup found them, so a new
                // transfer sends neither key.
                if (customertranId1 != 0)
                {
                    saveParams["CariHareketleriID"] = customertranId1;
                }

                if (customertranId2 != 0)
                {
                    saveParams["CariHareketleriID1"] = customertranId2;
                }



                // Any failure reported by the procedure is returned through result rather than
                // thrown.
                var result = await _storedProcedureRepository.ExecuteNonQueryAsync("p_CariVirman", saveParams);

                if (result.IsSuccess)
                {
                    // The Id sent back is the request's own Id, for example -1 for a new transfer,
                    // not an id produced by the procedure.
                    return Response<CreateCustomerTransferResponse>.SuccessResult(new CreateCustomerTransferResponse
                    {
                        Id = request.Id
                    });
                }

                // Uses the procedure's error message when it has one, and a fixed message
                // otherwise.
                return Response<CreateCustomerTransferResponse>.Fail(result.ErrorMessage ?? "Cari virman kaydı başarısız.");

            }
            catch (Exceptions.ForbiddenException)
            {
                // Rethrows ForbiddenException unchanged so the permission failure reaches the
                // caller as an exception instead of a Fail response.
                throw;
            }
            catch (Exception)
            {
                // Every other exception is reduced to a fixed message, so its details do not reach
                // the caller.
                return Response<CreateCustomerTransferResponse>
                    .Fail("Beklenmedik bir hata oluştu.");
            }


        }
    }
}
