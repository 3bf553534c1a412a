/*
 * Defines what the settings get handler returns. String properties start as empty strings,
 * EF_Entegrator starts as EDM and every flag starts as false. The handler assigns every property,
 * so these defaults matter only when the object is built elsewhere, and Swagger marks each
 * property as non-nullable.
 */
using System.Collections.Generic;
using Swashbuckle.AspNetCore.Annotations;

namespace ZensaRo.Application.Features.Settings.EDocumentIntegrationSettings;

public class EDocumentIntegrationSettingsGetResponse
{
    [SwaggerSchema(Nullable = false, Description = "Kullanici adi")]
    public string Kullanici { get; set; } = string.Empty;

    /// <summary>
    /// Filled from the stored Entegrator without trimming; the handler falls back to EDM only when
    /// no such parameter exists at all.
    /// </summary>
    [SwaggerSchema(Nullable = false, Description = "EF_Entegrator")]
    public string EF_Entegrator { get; set; } = "EDM";

    [SwaggerSchema(Nullable = false, Description = "EF_ServisAdresi")]
    public string EF_ServisAdresi { get; set; } = string.Empty;

    /// <summary>
    /// Each endpoint and PortalAddress comes from the database, or from the INI section of the
    /// chosen integrator when the stored value is blank.
    /// </summary>
    [SwaggerSchema(Nullable = false, Description = "e-Fatura endpoint adresi")]
    public string EInvoiceEndpoint { get; set; } = string.Empty;

    [SwaggerSchema(Nullable = false, Description = "e-Irsaliye endpoint adresi")]
    public string EDispatchEndpoint { get; set; } = string.Empty;

    [SwaggerSchema(Nullable = false, Description = "e-Adisyon endpoint adresi")]
    public string EAdisyonEndpoint { get; set; } = string.Empty;

    [SwaggerSchema(Nullable = false, Description = "Portal endpoint adresi")]
    public string PortalAddress { get; set; } = string.Empty;

    /// <summary>
    /// Holds the resolver's output for the stored key, which may itself come from the EDM INI
    /// section; the form returned depends on the DecryptForSettingsDisplay option passed to the
    /// resolver.
    /// </summary>
    [SwaggerSchema(Nullable = false, Description = "EDM SecretKey")]
    public string SecretKey { get; set; } = string.Empty;

    [SwaggerSchema(Nullable = false, Description = "EF_FirmaKodu")]
    public string EF_FirmaKodu { get; set; } = string.Empty;

    [SwaggerSchema(Nullable = false, Description = "EF_User")]
    public string EF_User { get; set; } = string.Empty;

    /// <summary>
    /// The API and portal passwords are returned exactly as stored in the parameter rows, with an
    /// empty string when they are absent.
    /// </summary>
    [SwaggerSchema(Nullable = false, Description = "EF_Password")]
    public string EF_Password { get; set; } = string.Empty;

    [SwaggerSchema(Nullable = false, Description = "Portal kullanici adi")]
    public string PortalKullaniciAdi { get; set; } = string.Empty;

    [SwaggerSchema(Nullable = false, Description = "Portal sifre")]
    public string PortalSifre { get; set; } = string.Empty;

    [SwaggerSchema(Nullable = false, Description = "Default e-Invoice series (FATURANO_SF)")]
    public string DefaultEInvoiceSeries { get; set; } = string.Empty;

    [SwaggerSchema(Nullable = false, Description = "Default e-Archive series (FATURANO_MO)")]
    public string DefaultEArchiveSeries { get; set; } = string.Empty;

    [SwaggerSchema(Nullable = false, Description = "Default e-Dispatch series (FATURANO_SI)")]
    public string DefaultEDispatchSeries { get; set; } = string.Empty;

    [SwaggerSchema(Nullable = false, Description = "Taslak filtreleme belge grubu 1")]
    public string TaslakFiltrelemeBelgeGrubu1 { get; set; } = string.Empty;

    [SwaggerSchema(Nullable = false, Description = "Taslak filtreleme belge grubu 2")]
    public string TaslakFiltrelemeBelgeGrubu2 { get; set; } = string.Empty;

    /// <summary>
    /// Each flag is true only when its stored value is E or true in any case, or exactly 1; any
    /// other value, or a missing one, reads as false.
    /// </summary>
    [SwaggerSchema(Nullable = false, Description = "Irsaliye bilgilerini gonderme")]
    public bool IrsaliyeBilgileriniGonderme { get; set; }

    [SwaggerSchema(Nullable = false, Description = "Stok aciklama ekle")]
    public bool StokAciklamaEkle { get; set; }

    [SwaggerSchema(Nullable = false, Description = "Stok kod ekle")]
    public bool StokKodEkle { get; set; }

    [SwaggerSchema(Nullable = false, Description = "Stok adi ekle")]
    public bool StokAdiEkle { get; set; }

    [SwaggerSchema(Nullable = false, Description = "Barkod ekle")]
    public bool BarkodEkle { get; set; }

    [SwaggerSchema(Nullable = false, Description = "Seri no ekle")]
    public bool SeriNoEkle { get; set; }

    /// <summary>
    /// The handler sets this to true whenever FaturaVadeTarihiEkle is true, so it can be true while
    /// the stored VadeTarihEkle is not.
    /// </summary>
    [SwaggerSchema(Nullable = false, Description = "Vade tarih ekle")]
    public bool VadeTarihEkle { get; set; }

    [SwaggerSchema(Nullable = false, Description = "Fatura vade tarihi ekle")]
    public bool FaturaVadeTarihiEkle { get; set; }

    [SwaggerSchema(Nullable = false, Description = "Cevrik agirlik")]
    public bool CevrikAgirlik { get; set; }

    [SwaggerSchema(Nullable = false, Description = "Hassas miktarli kilo")]
    public bool HassasMiktarliKilo { get; set; }

    [SwaggerSchema(Nullable = false, Description = "Cari bakiye ekle")]
    public bool CariBakiyeEkle { get; set; }

    [SwaggerSchema(Nullable = false, Description = "Zalnovel fatura kes")]
    public bool ZalnovelFaturaKes { get; set; }

    [SwaggerSchema(Nullable = false, Description = "Tahsilat fis irsaliye belge grubu 2")]
    public string TahsilatFisIrsaliyeBelgeGrubu2 { get; set; } = string.Empty;

    /// <summary>
    /// The handler fills this with a new case-insensitive copy of every merged parameter, including
    /// those already mapped to named properties above; this default instance uses the ordinary
    /// case-sensitive comparer.
    /// </summary>
    [SwaggerSchema(Nullable = false, Description = "Veritabanindaki tum E-Donusum parametreleri (ParametreAdi -> Deger)")]
    public Dictionary<string, string> Parametreler { get; set; } = new Dictionary<string, string>();
}
