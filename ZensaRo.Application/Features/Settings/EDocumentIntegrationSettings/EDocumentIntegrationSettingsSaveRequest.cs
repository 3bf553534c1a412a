/*
 * Request body for saving a user's e-document integration settings, sent through MediatR and
 * answered with EDocumentIntegrationSettingsSaveResponse. The six required strings must appear in
 * the JSON under their snake_case names, or System.Text.Json rejects the body. The optional flags
 * are bool?, so a flag left out of the body arrives as null rather than false.
 */
using System.Text.Json.Serialization;
using MediatR;
using Swashbuckle.AspNetCore.Annotations;

namespace ZensaRo.Application.Features.Settings.EDocumentIntegrationSettings;

/// <summary>
/// The response type is written with the Application.Models prefix because this file does not
/// import ZensaRo.Application.Models.
/// </summary>
public class EDocumentIntegrationSettingsSaveRequest
    : IRequest<Application.Models.Response<EDocumentIntegrationSettingsSaveResponse>>
{
    /// <summary>
    /// Kullanici is not required here; on the get request a blank Kullanici makes the handler take
    /// the name from the caller's claims.
    /// </summary>
    [SwaggerSchema(Nullable = true, Description = "Kullanici adi")]
    [JsonPropertyName("kullanici")]
    public string Kullanici { get; set; }

    [SwaggerSchema(Nullable = false, Description = "EF_Entegrator")]
    [JsonPropertyName("ef_entegrator")]
    public required string EF_Entegrator { get; set; }

    [SwaggerSchema(Nullable = false, Description = "EF_FirmaKodu")]
    [JsonPropertyName("ef_firma_kodu")]
    public required string EF_FirmaKodu { get; set; }

    [SwaggerSchema(Nullable = false, Description = "EF_User")]
    [JsonPropertyName("ef_user")]
    public required string EF_User { get; set; }

    [SwaggerSchema(Nullable = false, Description = "EF_Password")]
    [JsonPropertyName("ef_password")]
    public required string EF_Password { get; set; }

    [SwaggerSchema(Nullable = false, Description = "Default e-Invoice series (FATURANO_SF)")]
    [JsonPropertyName("default_e_invoice_series")]
    public required string DefaultEInvoiceSeries { get; set; }

    [SwaggerSchema(Nullable = false, Description = "Default e-Archive series (FATURANO_MO)")]
    [JsonPropertyName("default_e_archive_series")]
    public required string DefaultEArchiveSeries { get; set; }

    /// <summary>
    /// From this field on, every member is optional, so a string can arrive as null, unlike the
    /// required ones above.
    /// </summary>
    [SwaggerSchema(Nullable = true, Description = "Default e-Dispatch series (FATURANO_SI)")]
    [JsonPropertyName("default_e_dispatch_series")]
    public string DefaultEDispatchSeries { get; set; }

    [SwaggerSchema(Nullable = true, Description = "Taslak filtreleme belge grubu 1")]
    [JsonPropertyName("taslak_filtreleme_belge_grubu1")]
    public string TaslakFiltrelemeBelgeGrubu1 { get; set; }

    [SwaggerSchema(Nullable = true, Description = "Taslak filtreleme belge grubu 2")]
    [JsonPropertyName("taslak_filtreleme_belge_grubu2")]
    public string TaslakFiltrelemeBelgeGrubu2 { get; set; }

    [SwaggerSchema(Nullable = true, Description = "Irsaliye bilgilerini gonderme")]
    [JsonPropertyName("irsaliye_bilgilerini_gonderme")]
    public bool? IrsaliyeBilgileriniGonderme { get; set; }

    [SwaggerSchema(Nullable = true, Description = "Stok aciklama ekle")]
    [JsonPropertyName("stok_aciklama_ekle")]
    public bool? StokAciklamaEkle { get; set; }

    [SwaggerSchema(Nullable = true, Description = "Stok kod ekle")]
    [JsonPropertyName("stok_kod_ekle")]
    public bool? StokKodEkle { get; set; }

    [SwaggerSchema(Nullable = true, Description = "Barkod ekle")]
    [JsonPropertyName("barkod_ekle")]
    public bool? BarkodEkle { get; set; }

    [SwaggerSchema(Nullable = true, Description = "Seri no ekle")]
    [JsonPropertyName("seri_no_ekle")]
    public bool? SeriNoEkle { get; set; }

    /// <summary>
    /// The get handler reports VadeTarihEkle as true whenever FaturaVadeTarihiEkle is set, so the
    /// two flags read back together.
    /// </summary>
    [SwaggerSchema(Nullable = true, Description = "Vade tarih ekle (FaturaVadeTarihiEkle ile ayni)")]
    [JsonPropertyName("vade_tarih_ekle")]
    public bool? VadeTarihEkle { get; set; }

    [SwaggerSchema(Nullable = true, Description = "Fatura vade tarihi ekle")]
    [JsonPropertyName("fatura_vade_tarihi_ekle")]
    public bool? FaturaVadeTarihiEkle { get; set; }

    [SwaggerSchema(Nullable = true, Description = "Cari bakiye ekle")]
    [JsonPropertyName("cari_bakiye_ekle")]
    public bool? CariBakiyeEkle { get; set; }

    [SwaggerSchema(Nullable = true, Description = "Zalnovel fatura kes")]
    [JsonPropertyName("zalnovel_fatura_kes")]
    public bool? ZalnovelFaturaKes { get; set; }
}
