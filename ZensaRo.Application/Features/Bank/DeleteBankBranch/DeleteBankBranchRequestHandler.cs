/*
 * Deletes a bank branch once the Banka and BankaTanimlamaSil flags are confirmed. Handle runs the
 * p_BankaSubeSil stored procedure with the request's ID and the caller's user name, read from the
 * HTTP context claims. Unlike the bank delete, no lookup or linked-record count runs first, so
 * whatever the procedure reports decides the result. Success returns the ID with a fixed
 * confirmation, and failure returns the procedure's error message. An exception inside the try
 * becomes a Fail Response with a fixed prefix.
 */
using ZensaRo.Application.Exceptions;
using ZensaRo.Application.Models;
using ZensaRo.Application.Services;
using ZensaRo.Domain.Common;
using ZensaRo.Domain.Interfaces;
using MediatR;
using Microsoft.AspNetCore.Http;

namespace ZensaRo.Application.Features.Bank.DeleteBankBranch
{
    public class DeleteBankBranchRequestHandler : IRequestHandler<DeleteBankBranchRequest, ZensaRo.Application.Models.Response<DeleteBankBranchResponse>>
    {
        private readonly IStoredProcedureRepository _storedProcedureRepository;
        private readonly IHttpContextAccessor _contextAccessor;
        private readonly UserPermissionService _permission;
        public DeleteBankBranchRequestHandler(IStoredProcedureRepository storedProcedureRepository, IHttpContextAccessor contextAccessor, UserPermissionService permission)
        {
            _storedProcedureRepository = storedProcedureRepository;
            _contextAccessor = contextAccessor;
            _permission = permission;
        }

        public async Task<ZensaRo.Application.Models.Response<DeleteBankBranchResponse>> Handle(DeleteBankBranchRequest request, CancellationToken cancellationToken)
        {
            try
            {

                // Either missing flag throws before the claims are read or the branch procedure
                // runs.
                if (!_permission.UserPermissions.Banka)
                {
                    throw new ForbiddenException();
                }

                if (!_permission.UserPermissions.BankaTanimlamaSil)
                {
                    throw new ForbiddenException();
                }
                // This claim-derived user name is the value sent as SilenKullanici.
                string _UserName = _contextAccessor.HttpContext.User.GetUserName();
                var _UserId = _contextAccessor.HttpContext.User.GetUserIdValue();
                string _FullName = _contextAccessor.HttpContext.User.GetFullName();
                var _BranchId = _contextAccessor.HttpContext.User.GetBranchId();

                var parameters = new Dictionary<string, object>
                        {
                            { "ID",request.ID },
                            { "SilenKullanici", _UserName },

                        };

                // Branches use p_BankaSubeSil rather than p_BankaHesapSil, with the same two
                // parameters.
                StoredProcedureResult<object> resultData = await _storedProcedureRepository.ExecuteNonQueryAsync("p_BankaSubeSil", parameters);
                if (resultData.IsSuccess)
                {
                    // The body echoes request.ID, widened to long?, rather than anything read back
                    // from the database.
                    ZensaRo.Application.Models.Response<DeleteBankBranchResponse> result = ZensaRo.Application.Models.Response<DeleteBankBranchResponse>.SuccessResult
                    (new DeleteBankBranchResponse
                    {
                        BankBranchId = request.ID,
                        IsSuccess = resultData.IsSuccess,
                        Message = "Kayıt Başarı İle Silindi"
                    });

                    return result;
                }
                else
                {
                    // The repository's ErrorMessage becomes the only entry, without the catch's
                    // prefix.
                    ZensaRo.Application.Models.Response<DeleteBankBranchResponse> result = ZensaRo.Application.Models.Response<DeleteBankBranchResponse>.Fail([resultData.ErrorMessage]);

                    return result;
                }
            }
            catch (Exception ex)
            {
                // The single entry is a fixed Turkish prefix plus ex.Message; the exception itself
                // is not returned.
                ZensaRo.Application.Models.Response<DeleteBankBranchResponse> result = ZensaRo.Application.Models.Response<DeleteBankBranchResponse>.Fail([$"Beklenmedik bir hata oluştu: {ex.Message}"]);
                return result;
            }

        }
    }
}
