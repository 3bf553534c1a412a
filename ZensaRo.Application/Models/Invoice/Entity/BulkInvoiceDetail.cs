/*
 * Describes one invoice line as a flat record of nullable values. It covers stock identity,
 * quantities and units, prices and totals with and without taxes, six discount rate and amount
 * pairs, withholding, audit fields and delivery details. The class has no logic, so every unset
 * value reads as null rather than 0 or false. Any total is stored as given and is never recomputed
 * from the price fields.
 */
using System;

namespace ZensaRo.Application.Models.Invoice.Entity
{
    public class BulkInvoiceDetail
    {
        /// <summary>
        /// Sira and GercekSira are separate nullable ints, and nothing here keeps them equal or in
        /// order.
        /// </summary>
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
        public int? DepoID2 { get; set; }
        public int? Plasiyer { get; set; }
        public string? GC { get; set; }
        /// <summary>
        /// Miktar with Birim and TemelMiktar with TemelBirim are two independent quantity-unit
        /// pairs. No conversion between them happens in this class.
        /// </summary>
        public decimal? Miktar { get; set; }
        public string? Birim { get; set; }
        public decimal? TemelMiktar { get; set; }
        public string? TemelBirim { get; set; }
        public decimal? Fiyat { get; set; }
        public decimal? Tutar { get; set; }
        /// <summary>
        /// Currency values sit beside the local ones, DovizFiyat next to Fiyat and DovizTutar next
        /// to Tutar, with Kur stored separately. Neither value is derived from the other here.
        /// </summary>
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
        /// Silindi is a nullable bool here but an int? in FaturaBilgileri, so code copying between
        /// the two must convert the value.
        /// </summary>
        public bool? Silindi { get; set; }
        public string? SilenKullanici { get; set; }
        public DateTime? SilinenTarih { get; set; }
        public decimal? Kur { get; set; }
        public decimal? Kdv { get; set; }
        /// <summary>
        /// KdvDahil is a string, whereas IsVatIncluded in ItemPriceCalculations is a bool.
        /// </summary>
        public string? KdvDahil { get; set; }
        public decimal? KdvliBirimFiyat { get; set; }
        public decimal? KdvliTutar { get; set; }
        public decimal? Otv { get; set; }
        public decimal? OtvliBirimFiyat { get; set; }
        public decimal? OtvliTutar { get; set; }
        public decimal? OtvTutari { get; set; }
        /// <summary>
        /// Iskonto1 to Iskonto6 pair by number with IskontoTutar1 to IskontoTutar6. Nothing in the
        /// class ties a rate to its amount, so both must be set consistently by the writer.
        /// </summary>
        public decimal? Iskonto1 { get; set; }
        public decimal? Iskonto2 { get; set; }
        public decimal? Iskonto3 { get; set; }
        public decimal? Iskonto4 { get; set; }
        public decimal? Iskonto5 { get; set; }
        public decimal? Iskonto6 { get; set; }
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
        /// TevkifatPay and TevkifatPayda are kept as two ints, matching WithholdingNumerator and
        /// WithholdingDenominator in ItemPriceCalculations. No range is enforced on either, zero
        /// included.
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
        /// <summary>
        /// These four flags are nullable, so a missing value reads as null, which is distinct from
        /// false.
        /// </summary>
        public bool? LimitUyarisi { get; set; }
        public bool? EksiBakiyeUyarisi { get; set; }
        public bool? LimitDisindaIslemiDurdur { get; set; }
        public bool? EksiBakiyedeIslemiDurdur { get; set; }
        /// <summary>
        /// EskiMiktar and the stock limits are int? while Miktar is decimal?, so a fractional
        /// quantity such as 2.5 cannot be stored in them without conversion.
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
}
