/*
 * Deletes a bank credit card account. After confirming the Banka and BankaTanimlamaSil flags,
 * Handle reads the caller's user name from the HTTP context claims and runs the p_BankaHesapSil
 * stored procedure with the request's ID and that name. This is the same procedure and parameter
 * set that the POS and cheque deletes use, so a change to it affects all three. No lookup precedes
 * the call, and the procedure's IsSuccess alone picks a success or Fail Response. Exceptions
 * inside the try become a Fail Response with a fixed prefix.
 */
using ZensaRo.Application.Exceptions;
using ZensaRo.Application.Models;
using ZensaRo.Application.Services;
using ZensaRo.Domain.Common;
using ZensaRo.Domain.Interfaces;
using MediatR;
using Microsoft.AspNetCore.Http;

namespace ZensaRo.Application.Features.Bank.DeleteBankCreditCard
{
    public class DeleteBankCreditCardRequestHandler : IRequestHandler<DeleteBankCreditCardRequest, ZensaRo.Application.Models.Response<DeleteBankCreditCardResponse>>
    {
        private readonly IStoredProcedureRepository _storedProcedureRepository;
        private readonly IHttpContextAccessor _contextAccessor;
        private readonly UserPermissionService _permission;
        public DeleteBankCreditCardRequestHandler(IStoredProcedureRepository storedProcedureRepository, IHttpContextAccessor contextAccessor, UserPermissionService permission)
        {
            _storedProcedureRepository = storedProcedureRepository;
            _contextAccessor = contextAccessor;
            _permission = permission;
        }

        public async Task<ZensaRo.Application.Models.Response<DeleteBankCreditCardResponse>> Handle(DeleteBankCreditCardRequest request, CancellationToken cancellationToken)
        {
            try
            {

                // Either missing flag throws here, before any claim is read or the procedure runs.
                if (!_permission.UserPermissions.Banka)
                {
                    throw new ForbiddenException();
                }

                if (!_permission.UserPermissions.BankaTanimlamaSil)
                {
                    throw new ForbiddenException();
                }
                // The deleting user comes from the principal's claims and is passed as
                // SilenKullanici.
                string _UserName = _contextAccessor.HttpContext.User.GetUserName();
                var _UserId = _contextAccessor.HttpContext.User.GetUserIdValue();
                string _FullName = _contextAccessor.HttpContext.User.GetFullName();
                var _BranchId = _contextAccessor.HttpContext.User.GetBranchId();
                var parameters = new Dictionary<string, object>
                        {
                            { "ID",request.ID },
                            { "SilenKullanici", _UserName },

                        };

                StoredProcedureResult<object> resultData = await _storedProcedureRepository.ExecuteNonQueryAsync("p_BankaHesapSil", parameters);
                if (resultData.IsSuccess)
                {
                    // The response echoes request.ID, widened to long?, with a fixed Turkish
                    // confirmation text, even though the procedure returns no row data.
                    ZensaRo.Application.Models.Response<DeleteBankCreditCardResponse> result = ZensaRo.Application.Models.Response<DeleteBankCreditCardResponse>.SuccessResult
                    (new DeleteBankCreditCardResponse
                    {
                        BankCreditCardAccountId = request.ID,
                        IsSuccess = resultData.IsSuccess,
                        Message = "Kayıt Başarı İle Silindi"
                    });

                    return result;
                }
                else
                {
                    // The procedure's ErrorMessage is returned alone, without the prefix the catch
                    // adds.
                    ZensaRo.Application.Models.Response<DeleteBankCreditCardResponse> result = ZensaRo.Application.Models.Response<DeleteBankCreditCardResponse>.Fail([resultData.ErrorMessage]);

                    return result;
                }
            }
            catch (Exception ex)
            {
                // Only ex.Message survives, appended to a fixed prefix; the exception type and
                // stack trace are dropped.
                ZensaRo.Application.Models.Response<DeleteBankCreditCardResponse> result = ZensaRo.Application.Models.Response<DeleteBankCreditCardResponse>.Fail([$"Beklenmedik bir hata oluştu: {ex.Message}"]);
                return result;
            }

        }
    }
}
