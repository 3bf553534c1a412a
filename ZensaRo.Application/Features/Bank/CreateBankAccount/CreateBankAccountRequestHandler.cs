/*
 * Handles the MediatR request that saves a bank account. It checks permissions, takes the caller's
 * user name from the HTTP context claims and looks for a duplicate, then calls the
 * p_BankaHesapKaydet procedure. The duplicate lookup matches on record type, account code, account
 * number and IBAN together. The returned scalar becomes BankAccountId, and any thrown exception is
 * returned as a failed Response.
 */
using ZensaRo.Application.Exceptions;
using ZensaRo.Application.Models;
using ZensaRo.Application.Services;
using ZensaRo.Domain.Common;
using ZensaRo.Domain.Interfaces;
using ZensaRo.Domain.Repositories;
using Microsoft.AspNetCore.Http;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace ZensaRo.Application.Features.Bank.CreateBankAccount
{
    public class CreateBankAccountRequestHandler : MediatR.IRequestHandler<CreateBankAccountRequest, Response<CreateBankAccountResponse>>
    {
        private readonly IStoredProcedureRepository _storedProcedureRepository;
        private readonly IHttpContextAccessor _contextAccessor;
        private readonly UserPermissionService _permission;
        private readonly IBankRepository _bankRepository;

        public CreateBankAccountRequestHandler(IStoredProcedureRepository storedProcedureRepository, IHttpContextAccessor contextAccessor, UserPermissionService permission, IBankRepository bankRepository)
        {
            _storedProcedureRepository = storedProcedureRepository;
            _contextAccessor = contextAccessor;
            _permission = permission;
            _bankRepository = bankRepository;
        }
        public async Task<Response<CreateBankAccountResponse>> Handle(CreateBankAccountRequest request, CancellationToken cancellationToken)
        {
            try
            {
                // Both Banka and BankaTanimlamaKaydet must be true; either one missing throws
                // ForbiddenException, which the catch turns into a failed Response.
                if (!_permission.UserPermissions.Banka)
                {
                    throw new ForbiddenException();
                }
                if (!_permission.UserPermissions.BankaTanimlamaKaydet)
                {
                    throw new ForbiddenException();
                }
                var _UserName = _contextAccessor.HttpContext.User.GetUserName();
                var _UserID = _contextAccessor.HttpContext.User.GetUserIdValue();
                var _FullName = _contextAccessor.HttpContext.User.GetFullName();
                var _BranchID = _contextAccessor.HttpContext.User.GetBranchId();

                var _BankName = await _bankRepository.GetByBankAccountNameAsync(request.Type,request.AccountCode,request.AccountNumber, request.IBAN);
                // An Id of null, 0 or -1 marks a new record and triggers the duplicate error.
                // Id defaults to null on the request, and a null Id is sent to the procedure
                // as NULL.
                if (_BankName!=null && (request.Id==null || request.Id==0 || request.Id==-1))
                {
                    throw new AlreadyExistException("Göndermiş Olduğunuz Bilgilere Ait Banka Hesabı Daha Önce Kayıtlıdır!!!");
                }
                // Nullable fields become DBNull.Value. BranchId, AccountCode, AccountNumber, IBAN
                // and Type are passed unchanged, and IsLocked is passed as a bool.
                // KayitYapanKullanici comes from the claims, not from the request.
                var parameters = new Dictionary<string, object>
                {
                    { "ID", request.Id ?? (object)DBNull.Value },
                    { "BankaID", request.BankId },
                    { "SubeID", request.BranchId },
                    { "HesapKodu", request.AccountCode },
                    { "HesapNo", request.AccountNumber },
                    { "IBAN", request.IBAN },
                    { "HesapAdi", request.AccountName ?? (object)DBNull.Value },
                    { "HesapTipi", request.AccountType ?? (object)DBNull.Value },
                    { "DovizTipi", request.CurrencyType ?? (object)DBNull.Value },
                    { "AcilisTarihi", request.OpeningDate ?? (object)DBNull.Value },
                    { "Kilitli", request.IsLocked },
                    { "KilitAciklama", request.LockDescription ?? (object)DBNull.Value },
                    { "KayitYapanKullanici", _UserName },
                    { "Tip", request.Type },


                };

                var result = await _storedProcedureRepository.ExecuteScalarAsync<decimal>("p_BankaHesapKaydet", parameters);

                if (result.IsSuccess)
                {
                    // Convert.ToInt32 rounds ties to even, so 7.5 gives 8 and 8.5 also gives 8,
                    // and it throws OverflowException above 2147483647; the catch then turns that
                    // into a failure.
                    int _BankAccountId= Convert.ToInt32(result.Data.FirstOrDefault());
                    return Response<CreateBankAccountResponse>.SuccessResult(new CreateBankAccountResponse()
                    {
                        BankAccountId = _BankAccountId,
                        IsSuccess = result.IsSuccess,
                        Message = "Kayıt Başarı İle kaydedildi"
                    });
                }
                // A failure reported by the repository is passed through with the repository's own
                // ErrorMessage.
                return Response<CreateBankAccountResponse>.Fail(new[] { result.ErrorMessage });
            }
            catch (Exception ex)
            {
                return Response<CreateBankAccountResponse>.Fail(new[] { $"Beklenmedik bir hata oluştu: {ex.Message}" });
            }
        }
    }
}
