/*
 * Carries a full invoice line record for report binding. It covers stock movement identity,
 * document data, quantities in two units, prices and totals in local and foreign currency, six
 * discount slots, several tax kinds, withholding, delivery and shipping details, and record audit
 * fields. Every property is nullable and none is derived, so each amount must be supplied
 * directly, and nothing here checks that totals agree with price, quantity and rates.
 */
namespace ZensaRo.Application.Models.PrintAndDesignSettings.Entity;

public class FaturaKalemBilgi
{
    /// <summary>
    /// The Doviz-suffixed amounts run parallel to KdvsizBirimFiyat, KdvliBirimFiyat, KdvliTutar and
    /// the discount totals below; both sets are stored side by side, and Kur is kept as its own
    /// value rather than applied to either.
    /// </summary>
    public decimal? KdvsizBirimFiyatDoviz { get; set; }
    public decimal? KdvliBirimFiyatDoviz { get; set; }
    public decimal? KdvliTutarDoviz { get; set; }
    public decimal? IndirimTutariDoviz { get; set; }
    public decimal? IndirimliTutarDoviz { get; set; }
    public decimal? KdvliIndirimliTutarDoviz { get; set; }
    public decimal? TemelFiyat { get; set; }
    public string? SeriNo { get; set; }
    public int? StokHareketleriID { get; set; }
    public string? Tip { get; set; }
    /// <summary>
    /// Sira and GercekSira are two independent int? values; nothing here keeps them equal or
    /// ordered.
    /// </summary>
    public int? Sira { get; set; }
    public int? GercekSira { get; set; }
    public int? SubeID { get; set; }
    public int? StokID { get; set; }
    public string? StokIsim { get; set; }
    public System.DateTime? IslemTarihi { get; set; }
    public string? BelgeNo { get; set; }
    public string? BelgeTipi { get; set; }
    public int? DepoID { get; set; }
    public int? Plasiyer { get; set; }
    public string? GC { get; set; }
    /// <summary>
    /// Miktar with Birim and TemelMiktar with TemelBirim are separate pairs, and this class does no
    /// conversion between them.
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
    public string? KdvDahil { get; set; }
    /// <summary>
    /// Iskonto1 to Iskonto6 and IskontoTutar1 to IskontoTutar6 form matching numbered sets; the
    /// link between same-numbered slots comes from the names only and is not enforced.
    /// </summary>
    public decimal? Iskonto1 { get; set; }
    public decimal? Iskonto2 { get; set; }
    public decimal? Iskonto3 { get; set; }
    public decimal? Iskonto4 { get; set; }
    public decimal? Iskonto5 { get; set; }
    public decimal? Iskonto6 { get; set; }
    public int? Vade { get; set; }
    /// <summary>
    /// TevkifatPay and TevkifatPayda are stored as two integers and never combined here; either can
    /// be null, so a consumer that divides them must guard against null and zero.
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
    public System.DateTime? KayitTarihi { get; set; }
    public string? KayitYapanKullanici { get; set; }
    public System.DateTime? DuzenlemeTarihi { get; set; }
    public string? DuzenlemeYapanKullanici { get; set; }
    /// <summary>
    /// Silindi, SilenKullanici and SilinenTarih are independent, so a row may carry a deletion user
    /// or date while Silindi is null or false.
    /// </summary>
    public bool? Silindi { get; set; }
    public string? SilenKullanici { get; set; }
    public System.DateTime? SilinenTarih { get; set; }
    public string? Seri { get; set; }
    public int? BaglantiID { get; set; }
    public string? Barkod { get; set; }
    public decimal? MaliyetFiyati { get; set; }
    public string? GuidID { get; set; }
    public int? GrupKodu1ID { get; set; }
    public string? BaglantiBelgeNo { get; set; }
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
    public int? PlasiyerKomisyonOrani { get; set; }
    public decimal? PlasiyerAldigiKomisyon { get; set; }
    public int? PrimKazanilanCariID { get; set; }
    public decimal? Oiv { get; set; }
    public decimal? OivliBirimFiyat { get; set; }
    public decimal? OivliTutar { get; set; }
    public decimal? OivTutari { get; set; }
    public string? TevkifatAciklama { get; set; }
    /// <summary>
    /// TevkifatKodu, OIVKodu and IstisnaKodu are int? while OTVKodu is string?, so code that maps
    /// these values must keep each type.
    /// </summary>
    public int? TevkifatKodu { get; set; }
    public int? OIVKodu { get; set; }
    public string? OTVKodu { get; set; }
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
    public decimal? TevkifatTutari { get; set; }
}
