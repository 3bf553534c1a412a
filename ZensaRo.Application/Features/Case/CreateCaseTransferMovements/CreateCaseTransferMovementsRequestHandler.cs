/*
 * Records a transfer between two cash registers as two p_KasaHareketiKaydet calls: an outgoing 'C'
 * movement on the source register and an incoming 'G' movement on the target. Handle checks two
 * permission flags and reads the user and branch from the HTTP context's claims. It then runs all
 * database work inside ExecuteInTransactionAsync with ReadCommitted isolation. A non-empty GuidID
 * first clears earlier KT movements under that GUID. Both new rows share one GUID, which is
 * returned together with their two IDs.
 */
using ZensaRo.Application.Exceptions;
using ZensaRo.Application.Models;
using ZensaRo.Application.Services;
using ZensaRo.Domain.Common;
using ZensaRo.Domain.Interfaces;
using ZensaRo.Domain.Repositories;
using MediatR;
using Microsoft.AspNetCore.Http;

namespace ZensaRo.Application.Features.Case.CreateCaseTransferMovements
{
    public class CreateCaseTransferMovementsRequestHandler : IRequestHandler<CreateCaseTransferMovementsRequest, Response<CreateCaseTransferMovementsResponse>>
    {
        private readonly IStoredProcedureRepository _storedProcedureRepository;
        private readonly ICustomerRepository _customerRepository;
        private readonly IHttpContextAccessor _httpContextAccessor;
        private UserPermissionService _permission;

        public CreateCaseTransferMovementsRequestHandler(IStoredProcedureRepository storedProcedureRepository,
            ICustomerRepository customerRepository,
            IHttpContextAccessor contextAccessor,
            UserPermissionService permission)
        {
            _storedProcedureRepository = storedProcedureRepository;
            _customerRepository = customerRepository;
            _httpContextAccessor = contextAccessor;
            _permission = permission;
        }

        public async Task<Response<CreateCaseTransferMovementsResponse>> Handle(CreateCaseTransferMovementsRequest request, CancellationToken cancellationToken)
        {
            string _branchId;
            string _UserName;
            try
            {
                // Both Kasa and KasaHareketiKaydet must be true; these throws happen inside the
                // try, so a denied user receives a Fail response.
                if (!_permission!.UserPermissions!.Kasa)
                {
                    throw new ZensaRo.Application.Exceptions.ForbiddenException();
                }
                if (!_permission!.UserPermissions!.KasaHareketiKaydet)
                {
                    throw new ZensaRo.Application.Exceptions.ForbiddenException();
                }

                // The user name and branch are read from the current principal before the
                // transaction opens. They are sent as KayitYapanKullanici and SubeID, in place of
                // the request's CreatedBy and BranchID.
                _UserName = _httpContextAccessor!.HttpContext!.User!.GetUserName();
                var _userId = _httpContextAccessor!.HttpContext!.User!.GetUserIdValue();
                var _fullName = _httpContextAccessor!.HttpContext!.User!.GetFullName();
                _branchId = _httpContextAccessor!.HttpContext!.User!.GetBranchId();

                // The delete, both inserts and the building of the response all happen inside this
                // delegate, so all of them receive the same transaction argument.
                return await _storedProcedureRepository!.ExecuteInTransactionAsync(async transaction =>
                {
                    // For a non-empty GuidID, DeleteCaseTransactionWithGuid is called with the
                    // GUID text and "KT" before any insert, and the new movements are then written
                    // under that same GUID.
                    if (!string.IsNullOrWhiteSpace(request.GuidID.ToString()))
                    {
                        if (request.GuidID != System.Guid.Empty)
                        {
                            await _customerRepository!.DeleteCaseTransactionWithGuid(request.GuidID.ToString(), "KT");
                        }
                    }

                    // This check runs after the delete, within the same delegate; the
                    // GlobalException stops the work before either insert.
                    if (request.FromCaseID == request.ToCaseID)
                    {
                        throw new GlobalException("Giriş ve Çıkış Kasa Aynı Olamaz !!! ");
                    }

                    // Example: Guid.Empty yields a newly generated GUID string, and any other
                    // value is reused as text. This local named Guid hides the type name, which is
                    // why System.Guid is fully qualified here.
                    string Guid = (string.IsNullOrWhiteSpace(request.GuidID.ToString()) || request.GuidID == System.Guid.Empty) ? System.Guid.NewGuid().ToString() : request.GuidID.ToString();

                    // Parameters for the outgoing movement on the source register. HareketTipi
                    // 'C', IslemTipi "Kasa Transferi", Tip "KT" and Kur 0 are fixed, and UstID and
                    // RefNo are always DBNull. A null Description, DocumentNo or Salesman becomes
                    // an empty string, and a null ReportCode becomes DBNull.
                    var allParamsOut = new Dictionary<string, object>
                    {
                        { "KasaHareketleriID", request.CaseTransactionID },
                        { "SubeID", _branchId!},
                        { "KasaID", request.FromCaseID },
                        { "IslemTarihi", request.TransactionDate },
                        { "Aciklama", request.Description ?? string.Empty! },
                        { "BelgeNo", request.DocumentNo ?? string.Empty! },
                        { "KayitYapanKullanici", _UserName },
                        { "RaporKodu", (object?)request.ReportCode ?? DBNull.Value },
                        { "Tutar", request.Amount },
                        { "Dovizli", request.IsForeignCurrency },
                        { "DovizTutar", request.ForeignAmount },
                        { "DovizKod", request.CurrencyCode },
                        { "Kur", 0},
                        { "HareketTipi", 'C'},
                        { "Plasiyer", request.Salesman ?? string.Empty! },
                        { "IslemTipi", "Kasa Transferi" },
                        { "UstID", DBNull.Value },
                        { "GuidID", Guid },
                        { "Tip", "KT" },
                        { "RefNo", DBNull.Value },

                    };

                    // Failure is read from IsSuccess and ErrorMessage on the result; the throw
                    // ends the delegate before the incoming movement is written.
                    var resultOut = await _storedProcedureRepository.ExecuteScalarAsync<decimal>(
                   "p_KasaHareketiKaydet",
                   allParamsOut
               );
                    if (!resultOut.IsSuccess)
                        throw new GlobalException("Çıkış hareketi kaydı başarısız: " + resultOut.ErrorMessage);

                    // The copy constructor yields a separate dictionary, so overriding KasaID and
                    // HareketTipi leaves the outgoing parameters intact. Example: 500 moved from
                    // register 3 to register 7 gives (3, 'C', 500) and (7, 'G', 500), both sharing
                    // GuidID and CaseTransactionID.
                    var allParamsIn = new Dictionary<string, object>(allParamsOut)
                    {
                        ["KasaID"] = request.ToCaseID,
                        ["HareketTipi"] = 'G'
                    };

                    var resultIn = await _storedProcedureRepository.ExecuteScalarAsync<decimal>(
                        "p_KasaHareketiKaydet",
                        allParamsIn
                    );
                    if (!resultIn.IsSuccess)
                        throw new GlobalException("Giriş hareketi kaydı başarısız: " + resultIn.ErrorMessage);

                    // Each ID is the first value of its scalar result passed through
                    // Convert.ToInt32, so 42.0 becomes 42, and an empty result gives 0.
                    return Response<CreateCaseTransferMovementsResponse>.SuccessResult(new CreateCaseTransferMovementsResponse
                    {
                        FromCaseTransferMovementsId = Convert.ToInt32(resultOut.Data.FirstOrDefault()),
                        ToCaseTransferMovementsId = Convert.ToInt32(resultIn.Data.FirstOrDefault()),
                        IsSuccess = true,
                        Message = "Kasa transferi başarıyla kaydedildi",
                        GuidId = Guid.ToString()
                    });

                }, TransactionIsolationLevel.ReadCommitted, cancellationToken);
            }
            catch (Exception ex)
            {
                // Permission denial, the same-register check and procedure errors all end here as
                // Fail, with the exception message appended.
                return Response<CreateCaseTransferMovementsResponse>.Fail($"Beklenmedik bir hata oluştu: {ex.Message}");
            }
        }

    }
}
