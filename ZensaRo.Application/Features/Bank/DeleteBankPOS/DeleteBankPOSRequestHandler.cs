/*
 * Deletes a bank POS account once the Banka and BankaTanimlamaSil flags are confirmed. Handle runs
 * the p_BankaHesapSil stored procedure with the request's ID and the caller's user name from the
 * HTTP context claims. No lookup or linked-record count precedes the call, so the procedure's
 * outcome alone decides the result. The credit card and cheque deletes call the same procedure
 * with the same parameters; only the response type differs. Any exception inside the try becomes a
 * Fail Response with a fixed prefix.
 */
using ZensaRo.Application.Exceptions;
using ZensaRo.Application.Models;
using ZensaRo.Application.Services;
using ZensaRo.Domain.Common;
using ZensaRo.Domain.Interfaces;
using MediatR;
using Microsoft.AspNetCore.Http;

namespace ZensaRo.Application.Features.Bank.DeleteBankPOS
{
    public class DeleteBankPOSRequestHandler : IRequestHandler<DeleteBankPOSRequest, ZensaRo.Application.Models.Response<DeleteBankPOSResponse>>
    {
        private readonly IStoredProcedureRepository _storedProcedureRepository;
        private readonly IHttpContextAccessor _contextAccessor;
        private readonly UserPermissionService _permission;
        public DeleteBankPOSRequestHandler(IStoredProcedureRepository storedProcedureRepository, IHttpContextAccessor contextAccessor, UserPermissionService permission)
        {
            _storedProcedureRepository = storedProcedureRepository;
            _contextAccessor = contextAccessor;
            _permission = permission;
        }

        public async Task<ZensaRo.Application.Models.Response<DeleteBankPOSResponse>> Handle(DeleteBankPOSRequest request, CancellationToken cancellationToken)
        {
            try
            {

                // Failing either flag throws before the claims are read or the database is
                // reached.
                if (!_permission.UserPermissions.Banka)
                {
                    throw new ForbiddenException();
                }

                if (!_permission.UserPermissions.BankaTanimlamaSil)
                {
                    throw new ForbiddenException();
                }
                // The user name from the authenticated principal is what the procedure receives as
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
                    // request.ID widens from int to the long? BankPOSAccountId. The body echoes
                    // the request, not a database value.
                    ZensaRo.Application.Models.Response<DeleteBankPOSResponse> result = ZensaRo.Application.Models.Response<DeleteBankPOSResponse>.SuccessResult
                    (new DeleteBankPOSResponse
                    {
                        BankPOSAccountId = request.ID,
                        IsSuccess = resultData.IsSuccess,
                        Message = "Kayıt Başarı İle Silindi"
                    });

                    return result;
                }
                else
                {
                    // On procedure failure the repository's ErrorMessage is the sole entry,
                    // without the catch's prefix.
                    ZensaRo.Application.Models.Response<DeleteBankPOSResponse> result = ZensaRo.Application.Models.Response<DeleteBankPOSResponse>.Fail([resultData.ErrorMessage]);

                    return result;
                }
            }
            catch (Exception ex)
            {
                // The exception's message follows a fixed Turkish prefix; its type and stack trace
                // are dropped.
                ZensaRo.Application.Models.Response<DeleteBankPOSResponse> result = ZensaRo.Application.Models.Response<DeleteBankPOSResponse>.Fail([$"Beklenmedik bir hata oluştu: {ex.Message}"]);
                return result;
            }

        }
    }
}
