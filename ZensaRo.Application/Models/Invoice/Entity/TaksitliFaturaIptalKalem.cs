/*
 * Holds one TaksitliFaturaIptalKalem line as a flat set of settable properties with no logic, so
 * whatever fills it decides every value and nothing here is checked or derived. Every value type
 * is nullable, so a field that was never supplied stays null instead of becoming zero, false or
 * the minimum date. Readers must test for null before doing arithmetic. Money, rate and quantity
 * fields are decimal, which keeps base-ten amounts exact where double would round.
 */
namespace ZensaRo.Application.Models.Invoice.Entity;

public class TaksitliFaturaIptalKalem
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
    /// A char? holds exactly one character or null, so a longer source value must be cut to one
    /// character before it can be stored here.
    /// </summary>
    public char? GC { get; set; }
    /// <summary>
    /// Miktar and TemelMiktar each carry their own unit string (Birim, TemelBirim). Nothing here
    /// ties one pair to the other, so changing one leaves the other as it was.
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
    /// Silindi, SilenKullanici and SilinenTarih are three separate fields that are never set from
    /// one another. For a null Silindi, the test Silindi == true is false, while Silindi.Value
    /// throws.
    /// </summary>
    public bool? Silindi { get; set; }
    public string? SilenKullanici { get; set; }
    public DateTime? SilinenTarih { get; set; }
    public decimal? Kur { get; set; }
    public decimal? Kdv { get; set; }
    /// <summary>
    /// KdvDahil is a string, not a bool, so it must be compared as text.
    /// </summary>
    public string? KdvDahil { get; set; }
    public decimal? KdvliBirimFiyat { get; set; }
    public decimal? KdvliTutar { get; set; }
    /// <summary>
    /// The six numbered Iskonto slots, like IskontoTutar1 to IskontoTutar6 below, are fixed
    /// properties rather than a list. A seventh slot means a new property here and in every class
    /// copied to or from this one.
    /// </summary>
    public decimal? Iskonto1 { get; set; }
    public decimal? Iskonto2 { get; set; }
    public decimal? Iskonto3 { get; set; }
    public decimal? Iskonto4 { get; set; }
    public decimal? Iskonto5 { get; set; }
    public decimal? Iskonto6 { get; set; }
    public decimal? IndirimliTutar { get; set; }
    public decimal? IndirimTutari { get; set; }
    public decimal? KdvliIndirimliTutar { get; set; }
    public int? Vade { get; set; }
    /// <summary>
    /// TevkifatPay and TevkifatPayda are separate ints, and nothing keeps TevkifatPayda non-null or
    /// non-zero, so any division must check both first. Dividing the ints directly truncates: 5 /
    /// 10 gives 0, so cast to decimal first to get 0.5.
    /// </summary>
    public int? TevkifatPay { get; set; }
    public int? TevkifatPayda { get; set; }

    /// <summary>
    /// Aciklama1 to Aciklama6 are independent of Aciklama above; none of them is built from the
    /// others.
    /// </summary>
    public string? Aciklama1 { get; set; }
    public string? Aciklama2 { get; set; }
    public string? Aciklama3 { get; set; }
    public string? Aciklama4 { get; set; }
    public string? Aciklama5 { get; set; }
    public string? Aciklama6 { get; set; }
    public decimal? KdvTutari { get; set; }
    public char? Seri { get; set; }
    /// <summary>
    /// These four flags are independent bool? values. None implies another, and null is distinct
    /// from false.
    /// </summary>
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
    /// GuidID is a plain string with no format check. The == operator compares it case-sensitively,
    /// so two values that differ only in letter case are not equal.
    /// </summary>
    public string? GuidID { get; set; }
    public decimal? KdvsizBirimFiyat { get; set; }
    public decimal? KdvsizIndirimliBirimFiyat { get; set; }
    public decimal? Otv { get; set; }
    public decimal? OtvliBirimFiyat { get; set; }
    public decimal? OtvliTutar { get; set; }
    public decimal? OtvTutari { get; set; }
    public string? OTVAciklama { get; set; }
    public string? OIVAciklama { get; set; }
    public decimal? IskontoTutar1 { get; set; }
    public decimal? IskontoTutar2 { get; set; }
    public decimal? IskontoTutar3 { get; set; }
    public decimal? IskontoTutar4 { get; set; }
    public decimal? IskontoTutar5 { get; set; }
    public decimal? IskontoTutar6 { get; set; }
    public string? StokSerisi { get; set; }
    /// <summary>
    /// IstisnaKodu, TevkifatKodu, OIVKodu and OTVKodu are ints, so a code written with leading
    /// zeros loses them here and any non-digit code cannot be stored.
    /// </summary>
    public int? IstisnaKodu { get; set; }
    public string? IstisnaAciklama { get; set; }
    public int? TevkifatKodu { get; set; }
    /// <summary>
    /// This is the only member whose name begins with a lowercase letter. TaksitliFaturaIptalKalem2
    /// spells it TevkifatAciklama, so a case-sensitive copy by name between the two classes would
    /// not pair them.
    /// </summary>
    public string? tevkifatAciklama { get; set; }
    public int? OIVKodu { get; set; }
    public int? OTVKodu { get; set; }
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
    /// KoliAdeti is an int, so only whole counts fit.
    /// </summary>
    public int? KoliAdeti { get; set; }
    public int? GrupKodu1ID { get; set; }
    public decimal? OzgulKutle { get; set; }
}
