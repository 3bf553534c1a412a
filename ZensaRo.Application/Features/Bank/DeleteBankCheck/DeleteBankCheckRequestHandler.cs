/*
 * Deletes a bank cheque account once the Banka and BankaTanimlamaSil permission flags are
 * confirmed. Handle passes the request's ID and the caller's claim-derived user name to the
 * p_BankaHesapSil stored procedure. It shares that procedure with the POS and credit card deletes
 * and differs from them only in its response type. Nothing is looked up beforehand, so the
 * procedure's IsSuccess alone chooses between a success Response echoing the ID and a Fail
 * Response with its error. Exceptions inside the try become a Fail Response with a fixed prefix.
 */
using ZensaRo.Application.Exceptions;
using ZensaRo.Application.Models;
using ZensaRo.Application.Services;
using ZensaRo.Domain.Common;
using ZensaRo.Domain.Interfaces;
using MediatR;
using Microsoft.AspNetCore.Http;

namespace ZensaRo.Application.Features.Bank.DeleteBankCheck
{
    public class DeleteBankCheckRequestHandler : IRequestHandler<DeleteBankCheckRequest, ZensaRo.Application.Models.Response<DeleteBankCheckResponse>>
    {
        private readonly IStoredProcedureRepository _storedProcedureRepository;
        private readonly IHttpContextAccessor _contextAccessor;
        private readonly UserPermissionService _permission;
        public DeleteBankCheckRequestHandler(IStoredProcedureRepository storedProcedureRepository, IHttpContextAccessor contextAccessor, UserPermissionService permission)
        {
            _storedProcedureRepository = storedProcedureRepository;
            _contextAccessor = contextAccessor;
            _permission = permission;
        }

        public async Task<ZensaRo.Application.Models.Response<DeleteBankCheckResponse>> Handle(DeleteBankCheckRequest request, CancellationToken cancellationToken)
        {
            try
            {

                // A caller missing either flag is stopped before the claims are read or the
                // database is called.
                if (!_permission.UserPermissions.Banka)
                {
                    throw new ForbiddenException();
                }

                if (!_permission.UserPermissions.BankaTanimlamaSil)
                {
                    throw new ForbiddenException();
                }
                // SilenKullanici is filled from this user name, which is read from the
                // authenticated principal's claims.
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
                    // The body echoes request.ID, widened from int to long?, with a fixed Turkish
                    // confirmation.
                    ZensaRo.Application.Models.Response<DeleteBankCheckResponse> result = ZensaRo.Application.Models.Response<DeleteBankCheckResponse>.SuccessResult
                    (new DeleteBankCheckResponse
                    {
                        BankCheckAccountId = request.ID,
                        IsSuccess = resultData.IsSuccess,
                        Message = "Kayıt Başarı İle Silindi"
                    });

                    return result;
                }
                else
                {
                    // Procedure failure returns its ErrorMessage as the single entry, with no
                    // prefix.
                    ZensaRo.Application.Models.Response<DeleteBankCheckResponse> result = ZensaRo.Application.Models.Response<DeleteBankCheckResponse>.Fail([resultData.ErrorMessage]);

                    return result;
                }
            }
            catch (Exception ex)
            {
                // Only ex.Message reaches the caller, after a fixed Turkish prefix.
                ZensaRo.Application.Models.Response<DeleteBankCheckResponse> result = ZensaRo.Application.Models.Response<DeleteBankCheckResponse>.Fail([$"Beklenmedik bir hata oluştu: {ex.Message}"]);
                return result;
            }

        }
    }
}
