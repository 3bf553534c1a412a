/*
 * Holds one stock movement row for a statement, with document, warehouse, quantity, price,
 * discount, tax and delivery details plus audit fields. Every amount that looks derived, such as
 * Tutar, the Kdv*, Otv*, Oiv* and discount amounts, is a stored value with no formula in this
 * class, so the values agree only if whatever fills them keeps them in step. Unlike Cariler it has
 * no base class and no [Key] attribute.
 */
namespace ZensaRo.Domain.Entities.Customer
{
    public class StokHareketleriExtre
    {
        /// <summary>
        /// StokHareketleriID is non-nullable, so a new instance holds 0 until set.
        /// </summary>
        public int StokHareketleriID { get; set; }
        public string? Tip { get; set; }
        /// <summary>
        /// Sira and GercekSira are separate int? values; vw_CariHareketleri uses a long? for its
        /// Sira.
        /// </summary>
        public int? Sira { get; set; }
        public int? GercekSira { get; set; }
        public int? SubeID { get; set; }
        public int? StokID { get; set; }
        public string? StokIsim { get; set; }
        public DateTime? IslemTarihi { get; set; }
        public string? BelgeNo { get; set; }
        public string? BelgeTipi { get; set; }
        public int? DepoID { get; set; }
        public int? Plasiyer { get; set; }
        /// <summary>
        /// GC is a string rather than a bool or char, so any text fits.
        /// </summary>
        public string? GC { get; set; }
        public decimal? Miktar { get; set; }
        public string? Birim { get; set; }
        /// <summary>
        /// TemelMiktar and TemelBirim form a second quantity-and-unit pair; nothing here converts
        /// Miktar into it.
        /// </summary>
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
        /// KdvDahil is a string, not a bool, so code testing it must compare text.
        /// </summary>
        public string? KdvDahil { get; set; }
        /// <summary>
        /// Iskonto1 to Iskonto6 are stored apart from IskontoTutar1 to IskontoTutar6 further down;
        /// neither set is computed from the other.
        /// </summary>
        public decimal? Iskonto1 { get; set; }
        public decimal? Iskonto2 { get; set; }
        public decimal? Iskonto3 { get; set; }
        public decimal? Iskonto4 { get; set; }
        public decimal? Iskonto5 { get; set; }
        public decimal? Iskonto6 { get; set; }
        public int? Vade { get; set; }
        /// <summary>
        /// TevkifatPay and TevkifatPayda are two separate ints; this class never divides one by the
        /// other, so a zero in either raises nothing here.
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
        public DateTime? KayitTarihi { get; set; }
        public string? KayitYapanKullanici { get; set; }
        public DateTime? DuzenlemeTarihi { get; set; }
        public string? DuzenlemeYapanKullanici { get; set; }
        /// <summary>
        /// Silindi is a bool? here, while Cariler uses a plain bool.
        /// </summary>
        public bool? Silindi { get; set; }
        public string? SilenKullanici { get; set; }
        public DateTime? SilinenTarih { get; set; }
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
        /// <summary>
        /// PlasiyerKomisyonOrani is an int?, so it holds whole numbers only, while
        /// PlasiyerAldigiKomisyon is a decimal?.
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
        /// <summary>
        /// OIVKodu is an int? while OTVKodu is a string?, so the two codes are read differently.
        /// </summary>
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
        public string? GibBelge { get; set; }
        public string? GibBelgeNo { get; set; }
        public string? GibBelgeTipi { get; set; }
        public string? GibBelgeTuru { get; set; }
        public string? ETTN { get; set; }
        public string? StokKod { get; set; }
        /// <summary>
        /// CompositKeysValue is a single string; its layout is not defined in this class.
        /// </summary>
        public string? CompositKeysValue { get; set; }
    }

}
