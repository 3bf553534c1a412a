/*
 * Carries one stock movement line for a bulk invoice as nullable values only, with no logic,
 * defaults or validation. Its members largely match BulkInvoice by name and type. It adds DepoID2,
 * which BulkInvoice has no counterpart for, and omits Tip, Islenmis, UstID, MaliyetFiyati, the
 * commission fields and the Oiv, OIVKodu and OTVKodu fields. Any mapping between the two by name
 * must handle those members separately, because they are left at null.
 */
namespace ZensaRo.Domain.Entities.Invoice;

public class BulkInvoiceDetail
{
    public int? Sira { get; set; }
    public int? GercekSira { get; set; }
    public int? StokHareketleriID { get; set; }
    public int? SubeID { get; set; }
    public int? StokID { get; set; }
    public string? StokKod { get; set; }
    public string? StokIsim { get; set; }
    public string? Barkod { get; set; }
    public DateTime? IslemTarihi { get; set; }
    public string? BelgeNo { get; set; }
    public string? BelgeTipi { get; set; }
    public int? DepoID { get; set; }
    /// <summary>
    /// DepoID2 exists only in this class, so copying into BulkInvoice by name drops it.
    /// </summary>
    public int? DepoID2 { get; set; }
    public int? Plasiyer { get; set; }
    public string? GC { get; set; }
    /// <summary>
    /// Miktar and TemelMiktar are stored independently; nothing in the class converts between Birim
    /// and TemelBirim.
    /// </summary>
    public decimal? Miktar { get; set; }
    public string? Birim { get; set; }
    public decimal? TemelMiktar { get; set; }
    public string? TemelBirim { get; set; }
    public decimal? Fiyat { get; set; }
    public decimal? Tutar { get; set; }
    public decimal? DovizFiyat { get; set; }
    public int? DovizID { get; set; }
    public string? DovizKod { get; set; }
    public decimal? DovizTutar { get; set; }
    public string? Aciklama { get; set; }
    /// <summary>
    /// Audit fields are plain values; nothing here stamps times or users, so callers must set them.
    /// </summary>
    public DateTime? KayitTarihi { get; set; }
    public string? KayitYapanKullanici { get; set; }
    public DateTime? DuzenlemeTarihi { get; set; }
    public string? DuzenlemeYapanKullanici { get; set; }
    /// <summary>
    /// A nullable bool, so a row can be marked true, marked false or left unset.
    /// </summary>
    public bool? Silindi { get; set; }
    public string? SilenKullanici { get; set; }
    public DateTime? SilinenTarih { get; set; }
    public decimal? Kur { get; set; }
    public decimal? Kdv { get; set; }
    /// <summary>
    /// Text rather than a bool, so branches on it compare strings.
    /// </summary>
    public string? KdvDahil { get; set; }
    public decimal? KdvliBirimFiyat { get; set; }
    public decimal? KdvliTutar { get; set; }
    public decimal? Otv { get; set; }
    public decimal? OtvliBirimFiyat { get; set; }
    public decimal? OtvliTutar { get; set; }
    public decimal? OtvTutari { get; set; }
    public decimal? Iskonto1 { get; set; }
    public decimal? Iskonto2 { get; set; }
    public decimal? Iskonto3 { get; set; }
    public decimal? Iskonto4 { get; set; }
    public decimal? Iskonto5 { get; set; }
    public decimal? Iskonto6 { get; set; }
    /// <summary>
    /// Amounts that match Iskonto1 to Iskonto6 by number; they are stored, not computed from the
    /// rates.
    /// </summary>
    public decimal? IskontoTutar1 { get; set; }
    public decimal? IskontoTutar2 { get; set; }
    public decimal? IskontoTutar3 { get; set; }
    public decimal? IskontoTutar4 { get; set; }
    public decimal? IskontoTutar5 { get; set; }
    public decimal? IskontoTutar6 { get; set; }
    public decimal? IndirimliTutar { get; set; }
    public decimal? IndirimTutari { get; set; }
    public decimal? KdvliIndirimliTutar { get; set; }
    public int? Vade { get; set; }
    public int? TevkifatKodu { get; set; }
    public string? TevkifatAciklama { get; set; }
    /// <summary>
    /// Two independent whole numbers; no ratio between them is formed or checked here.
    /// </summary>
    public int? TevkifatPay { get; set; }
    public int? TevkifatPayda { get; set; }
    public string? Aciklama1 { get; set; }
    public string? Aciklama2 { get; set; }
    public string? Aciklama3 { get; set; }
    public string? Aciklama4 { get; set; }
    public string? Aciklama5 { get; set; }
    public string? Aciklama6 { get; set; }
    public decimal? KdvTutari { get; set; }
    public string? Seri { get; set; }
    public string? StokSerisi { get; set; }
    public bool? LimitUyarisi { get; set; }
    public bool? EksiBakiyeUyarisi { get; set; }
    public bool? LimitDisindaIslemiDurdur { get; set; }
    public bool? EksiBakiyedeIslemiDurdur { get; set; }
    /// <summary>
    /// Whole numbers only, unlike the decimal Miktar, so moving a quantity into it needs a
    /// conversion that drops fractions.
    /// </summary>
    public int? EskiMiktar { get; set; }
    public int? MinimumStok { get; set; }
    public int? MaxsimumStok { get; set; }
    public bool? Hizmet { get; set; }
    public int? BaglantiID { get; set; }
    public string? BaglantiBelgeNo { get; set; }
    public string? GuidID { get; set; }
    public decimal? KdvsizBirimFiyat { get; set; }
    public decimal? KdvsizIndirimliBirimFiyat { get; set; }
    public string? GtipNo { get; set; }
    public string? TeslimAdres { get; set; }
    public string? TeslimUlke { get; set; }
    public string? TeslimIl { get; set; }
    public string? TeslimSarti { get; set; }
    public string? TasimaSekli { get; set; }
    public string? KapCinsi { get; set; }
    public int? KoliAdeti { get; set; }
    public int? GrupKodu1ID { get; set; }
    public decimal? OzgulKutle { get; set; }
    public int? IstisnaKodu { get; set; }
    public string? IstisnaAciklama { get; set; }
}
