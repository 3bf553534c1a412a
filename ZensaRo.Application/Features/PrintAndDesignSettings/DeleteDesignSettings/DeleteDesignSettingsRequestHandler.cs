/*
 * Deletes a design by passing the request's DesignID as the "ID" parameter of the p_DizaynSil
 * stored procedure. The repository's success flag decides between a success response with a fixed
 * message and a failure carrying the repository's error text. Any exception becomes a failure
 * response instead of propagating.
 */
using ZensaRo.Application.Models;
using ZensaRo.Application.Services;

using ZensaRo.Domain.Interfaces;
using ZensaRo.Domain.Repositories;

using MediatR;

using Microsoft.AspNetCore.Http;

using Microsoft.Data.SqlClient;

namespace ZensaRo.Application.Features.PrintAndDesignSettings.DeleteDesignSettings
{
    public class DeleteDesignSettingsRequestHandler : IRequestHandler<DeleteDesignSettingsRequest, Response<DeleteDesignSettingsResponse>>
    {
        private readonly IStoredProcedureRepository _storedProcedureRepository;

        /// <summary>
        /// Only the stored procedure repository is kept from the injected dependencies.
        /// </summary>
        public DeleteDesignSettingsRequestHandler(IStoredProcedureRepository storedProcedureRepository, IBankRepository bankRepository, UserPermissionService permission, IHttpContextAccessor contextAccessor)
        {
            _storedProcedureRepository = storedProcedureRepository;
        }

        public async Task<Response<DeleteDesignSettingsResponse>> Handle(DeleteDesignSettingsRequest request, CancellationToken cancellationToken)
        {
            try
            {
                var parameters = new Dictionary<string, object>
                {
                    { "ID",request.DesignID },
                };
                // No row count is inspected, so the outcome rests entirely on the repository's
                // IsSuccess.
                var result = await _storedProcedureRepository.ExecuteNonQueryAsync("p_DizaynSil", parameters);
                if (result.IsSuccess)
                {
                    return Response<DeleteDesignSettingsResponse>.SuccessResult(new DeleteDesignSettingsResponse() { IsSuccess = result.IsSuccess, Message = "Kayıt Başarı İle Silindi" });
                }
                return Response<DeleteDesignSettingsResponse>.Fail(result.ErrorMessage);
            }
            catch (Exception ex)
            {
                // The exception message is prefixed and returned, so callers always get a Response
                // object.
                return Response<DeleteDesignSettingsResponse>.Fail($"Beklenmedik bir hata oluştu: {ex.Message}");
            }
        }
    }
}
