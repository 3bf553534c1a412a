/*
 * Flat row shape for a stock movement listing. Each instance carries one movement
 * (StokHareketleriID, IslemTarihi, BelgeNo, quantities, prices, currency, Kdv and Otv figures, six
 * discounts) together with the stock card's own settings, the warehouse name and account fields.
 * Every property is nullable, so a null or absent source value stays null instead of becoming 0 or
 * false. The annotations only limit string lengths and give two dates a display format; no member
 * holds logic. Renaming a property changes its JSON name and any mapping that matches columns by
 * name.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace ZensaRo.Application.Models.Stock.Entity
{
    public class vw_StokHareketListesi
    {

        public int? StokID { get; set; }

        /// <summary>
        /// DatabaseGenerated(None) tells EF Core that the database does not generate this value, so
        /// the value held in the property is the one used. On its own it does not make the property
        /// a key.
        /// </summary>
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int? StokHareketleriID { get; set; }

        /// <summary>
        /// StringLength caps the value for DataAnnotations validation, and EF Core also reads it as
        /// the column's maximum length. The same holds for every StringLength in this class.
        /// </summary>
        [StringLength(2)]
        public string? Tip { get; set; }


        [StringLength(250)]
        public string? StokIsim { get; set; }


        /// <summary>
        /// DisplayFormat only changes how UI helpers render the date, and ApplyFormatInEditMode
        /// extends that to edit fields. JSON serialization ignores it, so API clients get the
        /// serializer's own date format.
        /// </summary>
        [DataType(DataType.DateTime)]
        [DisplayFormat(DataFormatString = "{0:dd.MM.yyyy HH:mm:ss}", ApplyFormatInEditMode = true)]
        public DateTime? IslemTarihi { get; set; }


        [StringLength(50)]
        public string? BelgeNo { get; set; }


        [StringLength(500)]
        public string? BelgeTipi { get; set; }


        /// <summary>
        /// GC is limited to one character. GetStockTransactionDto maps the same column to InOut,
        /// and InvoiceItemDto maps it to DebitCredit.
        /// </summary>
        [StringLength(1)]
        public string? GC { get; set; }

        public decimal? Miktar { get; set; }

        [StringLength(50)]
        public string? Birim { get; set; }

        /// <summary>
        /// TemelMiktar and TemelBirim form a second quantity/unit pair beside Miktar and Birim.
        /// Nothing here converts one pair into the other.
        /// </summary>
        public decimal? TemelMiktar { get; set; }

        [StringLength(50)]
        public string? TemelBirim { get; set; }
        public decimal? Fiyat { get; set; }

        public decimal? Tutar { get; set; }

        public int? DepoID { get; set; }

        [StringLength(250)]
        public string? DepoIsim { get; set; }

        /// <summary>
        /// DovizFiyat and DovizTutar sit beside Fiyat and Tutar, with Doviz as text. No exchange
        /// rate is carried, so the two sets cannot be reconciled from this class alone.
        /// </summary>
        public decimal? DovizFiyat { get; set; }

        public decimal? DovizTutar { get; set; }

        [StringLength(50)]
        public string? Doviz { get; set; }

        [StringLength(250)]
        public string? Aciklama { get; set; }

        public decimal? Kdv { get; set; }

        /// <summary>
        /// KdvDahil is a string of up to eight characters, not a bool, so treat it as text when
        /// comparing.
        /// </summary>
        [StringLength(8)]
        public string? KdvDahil { get; set; }

        /// <summary>
        /// Iskonto1 to Iskonto6 are six independent discount columns. No order of application is
        /// defined here.
        /// </summary>
        public decimal? Iskonto1 { get; set; }

        public decimal? Iskonto2 { get; set; }

        public decimal? Iskonto3 { get; set; }

        public decimal? Iskonto4 { get; set; }

        public decimal? Iskonto5 { get; set; }

        public decimal? Iskonto6 { get; set; }

        public int? Vade { get; set; }

        /// <summary>
        /// TevkifatPay and TevkifatPayda are a pair that InvoiceItemDto names WithholdingShare and
        /// WithholdingDenominator. Here either one may be null.
        /// </summary>
        public int? TevkifatPay { get; set; }

        public int? TevkifatPayda { get; set; }

        [StringLength(500)]
        public string? Aciklama1 { get; set; }

        [StringLength(500)]
        public string? Aciklama2 { get; set; }

        [StringLength(500)]
        public string? Aciklama3 { get; set; }

        [StringLength(500)]
        public string? Aciklama4 { get; set; }

        [StringLength(500)]
        public string? Aciklama5 { get; set; }

        [StringLength(500)]
        public string? Aciklama6 { get; set; }

        public decimal? KdvliBirimFiyat { get; set; }

        public decimal? KdvliTutar { get; set; }

        public decimal? IndirimliTutar { get; set; }

        public decimal? IndirimTutari { get; set; }

        public decimal? KdvTutari { get; set; }

        public int? UstID { get; set; }

        /// <summary>
        /// KayitTarihi shares IslemTarihi's display format, but DuzenlemeTarihi below has none and
        /// renders in the default format.
        /// </summary>
        [DataType(DataType.DateTime)]

        [DisplayFormat(DataFormatString = "{0:dd.MM.yyyy HH:mm:ss}", ApplyFormatInEditMode = true)]
        public DateTime? KayitTarihi { get; set; }

        [StringLength(100)]
        public string? KayitYapanKullanici { get; set; }

        public DateTime? DuzenlemeTarihi { get; set; }

        [StringLength(100)]
        public string? DuzenlemeYapanKullanici { get; set; }

        /// <summary>
        /// Otv is the movement's own value. The stock card's value comes separately as StokOtv
        /// further down, which vw_StoklarListesi simply calls Otv.
        /// </summary>
        public decimal? Otv { get; set; }

        public decimal? OtvliBirimFiyat { get; set; }

        public decimal? OtvliTutar { get; set; }

        public decimal? OtvTutari { get; set; }

        public decimal? KdvsizIndirimliBirimFiyat { get; set; }

        public bool? Durumu { get; set; }

        [StringLength(50)]
        public string? StokKod { get; set; }

        [StringLength(50)]
        public string? Barkod { get; set; }

        [StringLength(50)]
        public string? OlcuBirimi { get; set; }

        [StringLength(50)]
        public string? GrupKodu1 { get; set; }

        [StringLength(250)]
        public string? GrupIsim1 { get; set; }

        [StringLength(50)]
        public string? GrupKodu2 { get; set; }

        [StringLength(250)]
        public string? GrupIsim2 { get; set; }

        [StringLength(50)]
        public string? GrupKodu3 { get; set; }

        [StringLength(250)]
        public string? GrupIsim3 { get; set; }

        [StringLength(50)]
        public string? GrupKodu4 { get; set; }

        [StringLength(250)]
        public string? GrupIsim4 { get; set; }

        [StringLength(50)]
        public string? GrupKodu5 { get; set; }

        [StringLength(250)]
        public string? GrupIsim5 { get; set; }

        [StringLength(50)]
        public string? GrupKodu6 { get; set; }

        [StringLength(250)]
        public string? GrupIsim6 { get; set; }

        /// <summary>
        /// The six group IDs come beside the GrupKodu/GrupIsim text pairs above. Nothing here
        /// checks that an ID and its code agree.
        /// </summary>
        public int? GrupKodu1ID { get; set; }


        public int? GrupKodu2ID { get; set; }


        public int? GrupKodu3ID { get; set; }


        public int? GrupKodu4ID { get; set; }


        public int? GrupKodu5ID { get; set; }


        public int? GrupKodu6ID { get; set; }


        public int? MarkaID { get; set; }


        public int? ModelID { get; set; }


        public int? RenkID { get; set; }


        /// <summary>
        /// From here through UreticiKodu, the columns repeat stock-card fields that also appear in
        /// vw_StoklarListesi, so the two classes share these names.
        /// </summary>
        public decimal? KdvAlis { get; set; }


        public decimal? KdvSatis { get; set; }


        public decimal? Oiv { get; set; }


        public decimal? StokOtv { get; set; }


        public decimal? OtvFiyat { get; set; }


        public decimal? IskontoAlis1 { get; set; }


        public decimal? IskontoAlis2 { get; set; }


        public decimal? IskontoAlis3 { get; set; }


        public decimal? IskontoAlis4 { get; set; }


        public decimal? IskontoSatis1 { get; set; }


        public decimal? IskontoSatis2 { get; set; }


        public decimal? IskontoSatis3 { get; set; }


        public decimal? IskontoSatis4 { get; set; }


        public int? VadeGunu { get; set; }


        public decimal? MinimumStok { get; set; }


        public decimal? MaxsimumStok { get; set; }


        public bool? LimitUyarisi { get; set; }


        public bool? LimitDisindaIslemiDurdur { get; set; }


        public bool? EksiBakiyeUyarisi { get; set; }


        public bool? EksiBakiyedeIslemiDurdur { get; set; }


        public bool? StokKilitle { get; set; }

        [StringLength(50)]
        public string? SeriOnDeger { get; set; }


        public bool? GiristeSeriKullan { get; set; }


        public bool? CikistaSeriKullan { get; set; }

        [StringLength(50)]
        public string? UreticiKodu { get; set; }


        /// <summary>
        /// StokBilgi, StokSerisi, DepoTransferKodu and GibBelgeNo have no StringLength, so no
        /// length limit is checked for them.
        /// </summary>
        public string? StokBilgi { get; set; }


        public bool? Hizmet { get; set; }


        public string? StokSerisi { get; set; }


        public string? DepoTransferKodu { get; set; }

        [StringLength(100)]
        public string? FaturaGrupKodu { get; set; }

        /// <summary>
        /// PlasiyerIsim and the Cari fields give names and locations as text only. No account or
        /// salesperson ID is carried.
        /// </summary>
        [StringLength(100)]
        public string? PlasiyerIsim { get; set; }

        [StringLength(100)]
        public string? CariKod { get; set; }

        [StringLength(250)]
        public string? CariIsim { get; set; }

        [StringLength(100)]
        public string? CariIl { get; set; }

        [StringLength(100)]
        public string? CariIlce { get; set; }

        public string? GibBelgeNo { get; set; }
    }
}
