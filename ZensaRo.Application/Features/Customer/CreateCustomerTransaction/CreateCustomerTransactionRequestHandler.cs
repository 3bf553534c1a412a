/*
 * Transfers an amount between two customer accounts through the p_CariVirman stored procedure. It
 * first checks the caller's CariVirman permission and reads the caller's name and branch from the
 * HTTP user's claims. It then settles the reference number: a missing one gets a fresh GUID, and
 * an existing one is looked up to find the movement IDs already recorded under it, which are added
 * to the procedure parameters. Every failure, the permission check included, ends in a failed
 * Response rather than an exception.
 */
using ZensaRo.Application.Exceptions;
using ZensaRo.Application.Models;
using ZensaRo.Application.Models.Customer.Entity;
using ZensaRo.Application.Services;
using ZensaRo.Domain.Interfaces;
using MediatR;
using Microsoft.AspNetCore.Http;

namespace ZensaRo.Application.Features.Customer.CreateCustomerTransaction
{
    public class CreateCustomerTransactionRequestHandler : IRequestHandler<CreateCustomerTransactionRequest, Response<CreateCustomerTransactionResponse>>
    {
        private readonly IStoredProcedureRepository _storedProcedureRepository;
        private readonly IHttpContextAccessor _httpContextAccessor;
        private readonly UserPermissionService _permission;
        public CreateCustomerTransactionRequestHandler(IStoredProcedureRepository storedProcedureRepository, IHttpContextAccessor contextAccessor, UserPermissionService permission)
        {
            _storedProcedureRepository = storedProcedureRepository;
            _httpContextAccessor = contextAccessor;
            _permission = permission;
        }

        public async Task<Response<CreateCustomerTransactionResponse>> Handle(CreateCustomerTransactionRequest request, CancellationToken cancellationToken)
        {
            try
            {
                // ForbiddenException is thrown inside the try, so the catch below turns it into a
                // failed Response with the generic message instead of letting it reach the caller.
                if (_permission.UserPermissions.CariVirman == false) { throw new ForbiddenException(); }

                // The name is stored as Kullanici, and branchId is the fallback for SubeID when
                // the request names no branch.
                var name = _httpContextAccessor.HttpContext.User.GetUserName();
                var iduser = _httpContextAccessor.HttpContext.User.GetUserIdValue();
                var fullname = _httpContextAccessor.HttpContext.User.GetFullName();
                var branchId = _httpContextAccessor.HttpContext.User.GetBranchId();

#region /// DİĞER İŞLEMLER (NORMAL VİRMAN İŞLEMLERİ) ///

                {
                    int customertranId1 = 0;
                    int customertranId2 = 0;

                    // A null or empty reference number is replaced on the request object itself,
                    // so p_CariVirman receives the generated GUID string as RefNo.
                    if (String.IsNullOrEmpty(request.ReferenceNo))
                    {
                        request.ReferenceNo = Convert.ToString(Guid.NewGuid());
                    }
                    else
                    {
                        var parameterstrans = new Dictionary<string, object>
                        {
                            { "RefNo", request.ReferenceNo }
                        };
                        // A supplied reference number must already exist;
                        // p_CariVirmanHareketiGetirs returns the movement rows recorded under it.
                        var resulttrans = await _storedProcedureRepository.ExecuteQueryAsync<CariVirmanHareketi>("p_CariVirmanHareketiGetirs", parameterstrans);

                        if (resulttrans == null || resulttrans.Data == null || !resulttrans.Data.Any())
                        {
                            throw new NoCustomerTransferTransactionFoundException("Göndermiş olduğunuz filtrelere göre kayıt bulunamamaktadır.");
                        }

                        // The first row sets customertranId1 and every later row overwrites
                        // customertranId2. Rows with IDs 10, 11 and 12 give 10 and 12, and a null
                        // CariHareketleriID counts as 0.
                        int c = 0;
                        foreach (var item in resulttrans.Data)
                        {
                            if (c == 0)
                            {
                                customertranId1 = item.CariHareketleriID ?? 0;
                            }
                            else
                            {
                                customertranId2 = item.CariHareketleriID ?? 0;
                            }
                            c++;
                        }
                    }

                    // SubeID takes the request's BranchId unless it is null or -1. With BranchId
                    // -1, the branch from the caller's claims is sent instead.
                    var bstrans = new Dictionary<string, object>
                    {
                        { "ID", request.ID },
                        { "SubeID", request.BranchId != null && request.BranchId != -1 ? request.BranchId : branchId },
                        { "KaynakCari", request.SourceCustomerId },
                        { "HedekCari", request.TargetCustomerId },
                        { "BA", request.DebitCredit },
                        { "Tutar", request.Amount },
                        { "Tarih", request.Date },
                        { "Kullanici", name },
                        { "Aciklama", request.Description },
                        { "RefNo", request.ReferenceNo }
                    };

                    // Zero means no ID was found, so the key is left out; a reference with a
                    // single row sends only CariHareketleriID.
                    if (customertranId1 != 0)
                    {
                        bstrans["CariHareketleriID"] = Convert.ToInt32(customertranId1);
                    }

                    if (customertranId2 != 0)
                    {
                        bstrans["CariHareketleriID1"] = Convert.ToInt32(customertranId2);
                    }

                    var results = await _storedProcedureRepository.ExecuteNonQueryAsync("p_CariVirman", bstrans);

                    if (results.IsSuccess)
                    {
                        // The returned ID is the one sent in the request, because the non-query
                        // result carries only success or an error message.
                        return Response<CreateCustomerTransactionResponse>.SuccessResult(new CreateCustomerTransactionResponse { CustomerTransactionID = request.ID });
                    }
                    else
                    {
                        return Response<CreateCustomerTransactionResponse>.Fail([results.ErrorMessage]);
                    }
                }
#endregion
            }
            catch (Exception e)
            {
                // Any exception, including the forbidden and not-found ones above, becomes a
                // failed Response: the fixed prefix followed by the exception's message.
                return Response<CreateCustomerTransactionResponse>.Fail(["Beklenmedik bir hata oluştu: " + e.Message,]);
            }
        }
    }
}
