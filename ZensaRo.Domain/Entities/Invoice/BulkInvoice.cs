/*
 * Carries one stock movement line of a bulk invoice as a flat set of nullable values, with no
 * logic of its own. Every amount, rate and total (Tutar, KdvTutari, IndirimliTutar and the like)
 * is stored as given. Nothing here derives one value from another, so whoever fills the object
 * must keep them consistent. It shares most member names with BulkInvoiceDetail but adds fields
 * that class lacks, such as Tip, Islenmis, UstID, MaliyetFiyati and the Oiv group, so name-based
 * copying between the two leaves those unmatched.
 */
namespace ZensaRo.Domain.Entities.Invoice;
public class BulkInvoice
{
    public int? StokHareketleriID { get; set; }
    public string? Tip { get; set; }
    public int? Sira { get; set; }
    public int? GercekSira { get; set; }
    public int? SubeID { get; set; }
    public int? StokID { get; set; }
    public string? Barkod { get; set; }
    public string? StokIsim { get; set; }
    public DateTime? IslemTarihi { get; set; }
    public string? BelgeNo { get; set; }
    public string? BelgeTipi { get; set; }
    public int? DepoID { get; set; }
    public int? Plasiyer { get; set; }
    public int? GrupKodu1ID { get; set; }
    /// <summary>
    /// GC is plain text, and the class puts no limit on which values it may hold.
    /// </summary>
    public string? GC { get; set; }
    /// <summary>
    /// Miktar and TemelMiktar are decimal, so fractional quantities fit, while EskiMiktar,
    /// MinimumStok and MaxsimumStok further down are int and hold whole numbers only.
    /// </summary>
    public decimal? Miktar { get; set; }
    public string? Birim { get; set; }
    public decimal? TemelMiktar { get; set; }
    public string? TemelBirim { get; set; }
    public decimal? Fiyat { get; set; }
    public decimal? Tutar { get; set; }
    public decimal? DovizFiyat { get; set; }
    public int? DovizID { get; set; }
    public decimal? DovizTutar { get; set; }
    public string? Aciklama { get; set; }
    public decimal? Kur { get; set; }
    public decimal? Kdv { get; set; }
    /// <summary>
    /// KdvDahil is text rather than a bool, so code that branches on it must compare strings.
    /// </summary>
    public string? KdvDahil { get; set; }
    /// <summary>
    /// Six discount rates, paired by number with the six IskontoTutar amounts below; nothing here
    /// keeps a rate and its amount in step.
    /// </summary>
    public decimal? Iskonto1 { get; set; }
    public decimal? Iskonto2 { get; set; }
    public decimal? Iskonto3 { get; set; }
    public decimal? Iskonto4 { get; set; }
    public decimal? Iskonto5 { get; set; }
    public decimal? Iskonto6 { get; set; }
    public int? Vade { get; set; }
    /// <summary>
    /// Stored as two separate whole numbers; no ratio is computed or checked in this class.
    /// </summary>
    public int? TevkifatPay { get; set; }
    public int? TevkifatPayda { get; set; }
    public string? Aciklama1 { get; set; }
    public string? Aciklama2 { get; set; }
    public string? Aciklama3 { get; set; }
    public string? Aciklama4 { get; set; }
    public decimal? KdvliBirimFiyat { get; set; }
    public decimal? KdvliTutar { get; set; }
    public decimal? KdvsizBirimFiyat { get; set; }
    public decimal? IndirimliTutar { get; set; }
    public decimal? IndirimTutari { get; set; }
    public decimal? KdvliIndirimliTutar { get; set; }
    public decimal? KdvTutari { get; set; }
    public bool? Islenmis { get; set; }
    public int? UstID { get; set; }
    public string? Seri { get; set; }
    public int? BaglantiID { get; set; }
    public string? BaglantiBelgeNo { get; set; }
    public decimal? MaliyetFiyati { get; set; }
    /// <summary>
    /// GuidID is a string, not a Guid, so any text is accepted with no format check.
    /// </summary>
    public string? GuidID { get; set; }
    public DateTime? KayitTarihi { get; set; }
    public string? KayitYapanKullanici { get; set; }
    public DateTime? DuzenlemeTarihi { get; set; }
    public string? DuzenlemeYapanKullanici { get; set; }
    /// <summary>
    /// Silindi is a nullable bool here, while Fatura declares a field of the same name as int?.
    /// </summary>
    public bool? Silindi { get; set; }
    public string? SilenKullanici { get; set; }
    public DateTime? SilinenTarih { get; set; }
    public decimal? Otv { get; set; }
    public decimal? OtvliBirimFiyat { get; set; }
    public decimal? OtvliTutar { get; set; }
    public decimal? OtvTutari { get; set; }
    public decimal? KdvsizIndirimliBirimFiyat { get; set; }
    public bool? AltStokHareketi { get; set; }
    public decimal? IskontoTutar1 { get; set; }
    public decimal? IskontoTutar2 { get; set; }
    public decimal? IskontoTutar3 { get; set; }
    public decimal? IskontoTutar4 { get; set; }
    public decimal? IskontoTutar5 { get; set; }
    public decimal? IskontoTutar6 { get; set; }
    public string? StokSerisi { get; set; }
    public string? DepoTransferKodu { get; set; }
    public string? FaturaGrupKodu { get; set; }
    public string? Aciklama5 { get; set; }
    /// <summary>
    /// The commission rate is int? and holds whole numbers only, while the amount next to it is
    /// decimal.
    /// </summary>
    public int? PlasiyerKomisyonOrani { get; set; }
    public decimal? PlasiyerAldigiKomisyon { get; set; }
    public int? PrimKazanilanCariID { get; set; }
    public decimal? Oiv { get; set; }
    public decimal? OivliBirimFiyat { get; set; }
    public decimal? OivliTutar { get; set; }
    public decimal? OivTutari { get; set; }
    public string? TevkifatAciklama { get; set; }
    public int? TevkifatKodu { get; set; }
    public int? OIVKodu { get; set; }
    public int? OTVKodu { get; set; }
    public int? IstisnaKodu { get; set; }
    public string? IstisnaAciklama { get; set; }
    public string? OTVAciklama { get; set; }
    public string? OIVAciklama { get; set; }
    public string? GtipNo { get; set; }
    public string? TeslimAdres { get; set; }
    public string? TeslimUlke { get; set; }
    public string? TeslimIl { get; set; }
    public string? TeslimSarti { get; set; }
    public string? TasimaSekli { get; set; }
    public string? KapCinsi { get; set; }
    public int? KoliAdeti { get; set; }
    public string? Aciklama6 { get; set; }
    public decimal? OzgulKutle { get; set; }
    public string? StokKod { get; set; }
    public string? DovizKod { get; set; }
    public bool? Hizmet { get; set; }
    /// <summary>
    /// EskiMiktar is int? while Miktar is decimal?, so moving a value between them needs an
    /// explicit conversion that drops any fraction; for example 2.75 cast to int gives 2.
    /// </summary>
    public int? EskiMiktar { get; set; }
    public bool? LimitUyarisi { get; set; }
    public bool? EksiBakiyeUyarisi { get; set; }
    public bool? LimitDisindaIslemiDurdur { get; set; }
    public bool? EksiBakiyedeIslemiDurdur { get; set; }
    public int? MinimumStok { get; set; }
    public int? MaxsimumStok { get; set; }
}
