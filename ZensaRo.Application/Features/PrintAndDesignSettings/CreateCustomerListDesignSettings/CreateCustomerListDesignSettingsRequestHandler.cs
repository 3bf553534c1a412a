/*
 * Saves a customer-list design by turning the request into named parameters for the stored
 * procedure p_DizaynKaydet, run through the repository as a scalar call. The first value the
 * procedure yields is returned as the design id. The caller's login name, read from the current
 * HTTP user, is recorded with the row. A failed repository result and any thrown exception both
 * come back as a failed Response, so this handler never throws to its caller.
 */
using MediatR;
using Microsoft.AspNetCore.Http;
using ZensaRo.Application.Services;
using ZensaRo.Application.Models;
using ZensaRo.Domain.Common;
using ZensaRo.Domain.Interfaces;

namespace ZensaRo.Application.Features.PrintAndDesignSettings.CreateCustomerListDesignSettings;

public class CreateCustomerListDesignSettingsRequestHandler : IRequestHandler<CreateCustomerListDesignSettingsRequest, Models.Response<CreateCustomerListDesignSettingsResponse>>
{
    private readonly IStoredProcedureRepository _storedProcedureRepository;
    private readonly IHttpContextAccessor _contextAccessor;

    public CreateCustomerListDesignSettingsRequestHandler(
        IStoredProcedureRepository storedProcedureRepository,
        IHttpContextAccessor contextAccessor,
        UserPermissionService permission)
    {
        _storedProcedureRepository = storedProcedureRepository;
        _contextAccessor = contextAccessor;
    }

    /// <summary>
    /// Fields are mapped one by one. An Id of 0 or below is sent as DBNull. Content that is blank
    /// or whitespace goes as DBNull, and other content is trimmed. The name, code, view and printer
    /// strings become DBNull only when null, so an empty string is sent as it is.
    /// </summary>
    public async Task<Models.Response<CreateCustomerListDesignSettingsResponse>> Handle(CreateCustomerListDesignSettingsRequest request, CancellationToken cancellationToken)
    {
        try
        {
            // Kullanıcı bilgileri
            var user = _contextAccessor.HttpContext.User;
            // The login name is the value recorded as @KayitYapanKullanici.
            var loginName = user.GetUserName();
            var userId = user.GetUserIdValue();
            var userFullName = user.GetFullName();
            var userBranchId = user.GetBranchId();
            
            
            // Stored procedure parametreleri
            var parameters = new Dictionary<string, object>
            {
                ["@ID"] = request.Id > 0 ? request.Id : (object)DBNull.Value,
                ["@DizaynIsmi"] = request.DesignName ?? (object)DBNull.Value,
                ["@Dizayn"] = !string.IsNullOrWhiteSpace(request.DesignContent) 
                    ? request.DesignContent.Trim() 
                    : (object)DBNull.Value,
                ["@DizaynKodu"] = request.DesignCode ?? (object)DBNull.Value,
                ["@Varsayilan"] = request.IsDefault,
                ["@Gorunum"] = request.ViewType ?? (object)DBNull.Value,
                ["@Yazici"] = request.PrinterName ?? (object)DBNull.Value,
                ["@KopyaSayisi"] = request.CopyCount,
                ["@KayitYapanKullanici"] = loginName
            };

            // Stored Procedure çalıştır
            var result = await _storedProcedureRepository.ExecuteScalarAsync<decimal>(
                "p_DizaynKaydet",
                parameters);

            if (result.IsSuccess)
            {
                // If the procedure yields no value, FirstOrDefault gives the default and DesignId
                // is 0. A value outside the int range makes Convert.ToInt32 throw, and the catch
                // below turns that into a failure.
                int generatedId = Convert.ToInt32(result.Data.FirstOrDefault());
                return Models.Response<CreateCustomerListDesignSettingsResponse>.SuccessResult(
                    new CreateCustomerListDesignSettingsResponse
                    {
                        DesignId = generatedId,
                        IsSuccess = result.IsSuccess,
                        Message = "Kayıt Başarı İle kaydedildi",
                    });
            }
            else
            {
                // Hata mesajı varsa dönelim
                return Models.Response<CreateCustomerListDesignSettingsResponse>.Fail(
                    result.ErrorMessage);
            }
        }
        catch (Exception ex)
        {
            // The exception message is appended to the failure text.
            return Models.Response<CreateCustomerListDesignSettingsResponse>.Fail(
                $"Beklenmedik bir hata oluştu: {ex.Message}");
        }
    }
}
