/*
 * MediatR request that carries a full AllSettingsDto plus the integrator connection fields to
 * save, answered with GeneralSettingsSaveResponse. All six members are required, so
 * System.Text.Json rejects a body that omits any of their snake_case names.
 */
using System.Text.Json.Serialization;
using ZensaRo.Application.Models;
using ZensaRo.Domain.Entities.Settings;
using MediatR;
using Swashbuckle.AspNetCore.Annotations;

namespace ZensaRo.Application.Features.Settings.GeneralSettingsSave;

public class GeneralSettingsSaveRequest : IRequest<Response<GeneralSettingsSaveResponse>>
{
    [SwaggerSchema(Nullable = false, Description = "Tüm Ayarlar.")]
    [JsonPropertyName("all_settings_dto")]
    public required AllSettingsDto allSettingsDto { get; set; }

    [SwaggerSchema(Nullable = false, Description = "EF_Entegrator")]
    [JsonPropertyName("ef_entegrator")]
    public required string EF_Entegrator { get; set; }

    [SwaggerSchema(Nullable = false, Description = "EF_ServisAdresi.")]
    [JsonPropertyName("ef_servis_adresi")]
    public required string EF_ServisAdresi { get; set; }

    [SwaggerSchema(Nullable = false, Description = "EF_FirmaKodu")]
    [JsonPropertyName("ef_firma_kodu")]
    public required string EF_FirmaKodu { get; set; }

    [SwaggerSchema(Nullable = false, Description = "EF_User")]
    [JsonPropertyName("ef_user")]
    public required string EF_User { get; set; }

    [SwaggerSchema(Nullable = false, Description = "EF_Password")]
    [JsonPropertyName("ef_password")]
    public required string EF_Password { get; set; }
}
