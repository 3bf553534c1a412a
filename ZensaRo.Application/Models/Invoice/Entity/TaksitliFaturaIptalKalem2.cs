/*
 * Holds the same nullable line fields as TaksitliFaturaIptalKalem, in a partly different order,
 * plus AnaStokID. It spells TevkifatAciklama with a capital T. Property order has no effect on
 * reading or writing members by name, but the extra member and the casing difference do. A copy
 * from the other class leaves AnaStokID null and would miss TevkifatAciklama if names are matched
 * case-sensitively. As in the other class, no member is computed from another, so totals agree
 * with their parts only when whatever fills them makes them agree.
 */
namespace ZensaRo.Application.Models.Invoice.Entity;

public class TaksitliFaturaIptalKalem2
{
    public int? Sira { get; set; }
    public int? GercekSira { get; set; }
    public int? StokHareketleriID { get; set; }
    public int? SubeID { get; set; }
    public int? StokID { get; set; }
    public string? StokKod { get; set; }
    public string? Barkod { get; set; }
    public string? StokIsim { get; set; }
    public DateTime? IslemTarihi { get; set; }
    public string? BelgeNo { get; set; }
    public string? BelgeTipi { get; set; }
    public int? DepoID { get; set; }
    public int? Plasiyer { get; set; }
    /// <summary>
    /// GC is a single char or null; a value longer than one character cannot be held.
    /// </summary>
    public char? GC { get; set; }
    /// <summary>
    /// The Miktar/Birim pair and the TemelMiktar/TemelBirim pair are stored side by side with no
    /// conversion between them here.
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
    public DateTime? KayitTarihi { get; set; }
    public string? KayitYapanKullanici { get; set; }
    public DateTime? DuzenlemeTarihi { get; set; }
    public string? DuzenlemeYapanKullanici { get; set; }
    /// <summary>
    /// The three deletion fields are set independently. A null Silindi reads as neither true nor
    /// false, so comparisons should use == true rather than .Value.
    /// </summary>
    public bool? Silindi { get; set; }
    public string? SilenKullanici { get; set; }
    public DateTime? SilinenTarih { get; set; }
    public decimal? Kur { get; set; }
    public decimal? Kdv { get; set; }
    /// <summary>
    /// KdvDahil is text, not a flag.
    /// </summary>
    public string? KdvDahil { get; set; }
    public decimal? KdvliBirimFiyat { get; set; }
    public decimal? KdvliTutar { get; set; }
    public decimal? Iskonto1 { get; set; }
    public decimal? Iskonto2 { get; set; }
    public decimal? Iskonto3 { get; set; }
    public decimal? Iskonto4 { get; set; }
    public decimal? Iskonto5 { get; set; }
    public decimal? Iskonto6 { get; set; }
    /// <summary>
    /// IndirimliTutar, IndirimTutari and KdvliIndirimliTutar are stored values, not results
    /// computed from the Iskonto fields. They can drift from those fields if only one side is
    /// updated.
    /// </summary>
    public decimal? IndirimliTutar { get; set; }
    public decimal? IndirimTutari { get; set; }
    public decimal? KdvliIndirimliTutar { get; set; }
    public int? Vade { get; set; }
    /// <summary>
    /// Both ints may be null or zero. Cast to decimal before dividing, since int division turns 1 /
    /// 3 into 0.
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
    public char? Seri { get; set; }
    public bool? LimitUyarisi { get; set; }
    public bool? EksiBakiyeUyarisi { get; set; }
    public bool? LimitDisindaIslemiDurdur { get; set; }
    public bool? EksiBakiyedeIslemiDurdur { get; set; }
    public decimal? MinimumStok { get; set; }
    public decimal? MaxsimumStok { get; set; }
    public decimal? EskiMiktar { get; set; }
    public int? BaglantiID { get; set; }
    public string? BaglantiBelgeNo { get; set; }
    public bool? Hizmet { get; set; }
    /// <summary>
    /// GuidID is free text with no format check, and it compares case-sensitively under ==.
    /// </summary>
    public string? GuidID { get; set; }
    public decimal? KdvsizBirimFiyat { get; set; }
    public decimal? KdvsizIndirimliBirimFiyat { get; set; }
    public decimal? Otv { get; set; }
    public decimal? OtvliBirimFiyat { get; set; }
    public decimal? OtvliTutar { get; set; }
    public decimal? OtvTutari { get; set; }
    /// <summary>
    /// AnaStokID is the one member with no counterpart in TaksitliFaturaIptalKalem.
    /// </summary>
    public int? AnaStokID { get; set; }
    public decimal? IskontoTutar1 { get; set; }
    public decimal? IskontoTutar2 { get; set; }
    public decimal? IskontoTutar3 { get; set; }
    public decimal? IskontoTutar4 { get; set; }
    public decimal? IskontoTutar5 { get; set; }
    public decimal? IskontoTutar6 { get; set; }
    public string? StokSerisi { get; set; }
    public int? IstisnaKodu { get; set; }
    public string? IstisnaAciklama { get; set; }
    public int? TevkifatKodu { get; set; }
    /// <summary>
    /// TevkifatAciklama is capitalised here but starts with a lowercase t in
    /// TaksitliFaturaIptalKalem.
    /// </summary>
    public string? TevkifatAciklama { get; set; }
    public int? OIVKodu { get; set; }
    public int? OTVKodu { get; set; }
    public string? OTVAciklama { get; set; }
    public string? OIVAciklama { get; set; }
    public decimal? Oiv { get; set; }
    public decimal? OivliBirimFiyat { get; set; }
    public decimal? OivliTutar { get; set; }
    public decimal? OivTutari { get; set; }
    public string? GtipNo { get; set; }
    public string? TeslimAdres { get; set; }
    public string? TeslimUlke { get; set; }
    public string? TeslimIl { get; set; }
    public string? TeslimSarti { get; set; }
    public string? TasimaSekli { get; set; }
    public string? KapCinsi { get; set; }
    /// <summary>
    /// KoliAdeti is a whole-number int, while OzgulKutle below is a decimal.
    /// </summary>
    public int? KoliAdeti { get; set; }
    public int? GrupKodu1ID { get; set; }
    public decimal? OzgulKutle { get; set; }
}
