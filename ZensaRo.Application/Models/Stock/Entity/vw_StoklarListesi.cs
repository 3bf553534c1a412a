/*
 * Flat row shape for a stock card list. It holds the card's code, name, barcode, unit, six group
 * IDs, purchase and sales tax and discount defaults, stock limits and their stop/warn flags,
 * serial settings, service pricing, deletion audit fields, tax codes and four purchase and four
 * sales prices. Unlike the movement view, there are no annotations, so no length validation
 * applies. StokID and the four core strings are declared non-nullable; everything else accepts
 * null.
 */
namespace ZensaRo.Application.Models.Stock.Entity
{

    public class vw_StoklarListesi
    {
        /// <summary>
        /// StokID is the only non-nullable value type, so an unset instance reads 0 rather than
        /// null.
        /// </summary>
        public int StokID { get; set; }

        public bool? Durumu { get; set; }

        public DateTime? KayitTarihi { get; set; }

        /// <summary>
        /// StokKod, StokIsim, Barkod and OlcuBirimi are declared without ? but have no initializer.
        /// A new instance therefore holds null in them until they are assigned.
        /// </summary>
        public string StokKod { get; set; }

        public string StokIsim { get; set; }

        public string Barkod { get; set; }

        public string OlcuBirimi { get; set; }

        public int? GrupKodu1ID { get; set; }

        public int? GrupKodu2ID { get; set; }

        public int? GrupKodu3ID { get; set; }

        public int? GrupKodu4ID { get; set; }

        public int? GrupKodu5ID { get; set; }

        public int? GrupKodu6ID { get; set; }

        public decimal? KdvAlis { get; set; }

        public decimal? KdvSatis { get; set; }

        public decimal? Oiv { get; set; }

        /// <summary>
        /// Otv here matches StokOtv in vw_StokHareketListesi, while OtvFiyat has the same name in
        /// both.
        /// </summary>
        public decimal? Otv { get; set; }

        public decimal? OtvFiyat { get; set; }

        public int? TevkifatPay { get; set; }

        public int? TevkifatPayda { get; set; }

        /// <summary>
        /// Purchase and sales discounts have four slots each, whereas a movement row carries six
        /// Iskonto columns.
        /// </summary>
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

        public int? DepoID { get; set; }

        public string? SeriOnDeger { get; set; }

        public bool? GiristeSeriKullan { get; set; }

        public bool? CikistaSeriKullan { get; set; }

        public string? UreticiKodu { get; set; }

        public string? StokBilgi { get; set; }

        public string? Aciklama1 { get; set; }

        public string? Aciklama2 { get; set; }

        public string? Aciklama3 { get; set; }

        public string? Aciklama4 { get; set; }

        public int? UreticiFirmaID { get; set; }

        public int? MarkaID { get; set; }

        public int? ModelID { get; set; }

        public int? RenkID { get; set; }

        public int? BedenID { get; set; }

        public int? KaliteID { get; set; }

        public decimal? HizmetFiyat { get; set; }

        public decimal? HizmetDovizFiyat { get; set; }

        public int? HizmetDovizID { get; set; }

        public bool? Hizmet { get; set; }

        public string? KayitYapanKullanici { get; set; }

        public string? DuzenlemeYapanKullanici { get; set; }

        public DateTime? DuzenlemeTarihi { get; set; }

        /// <summary>
        /// Silindi, SilenKullanici and SilinenTarih record deletion on the row itself. Nothing in
        /// this class filters deleted cards out.
        /// </summary>
        public bool? Silindi { get; set; }

        public string? SilenKullanici { get; set; }

        public DateTime? SilinenTarih { get; set; }

        public bool? Degistirildi { get; set; }

        public int? AnaStokID { get; set; }

        public string? TemelBirim { get; set; }

        public bool? TeraziUrunu { get; set; }

        public int? VarsayilanDepo { get; set; }

        public decimal? MinFiyat { get; set; }

        /// <summary>
        /// ModelDataTable is raw bytes, and nothing here reads or interprets them.
        /// </summary>
        public byte[]? ModelDataTable { get; set; }

        public bool? FiyatTipi { get; set; }

        public string? BoyutGrupKodu { get; set; }

        public Guid? Boyut_Guid { get; set; }

        public bool? ReceteAnaMamulu { get; set; }

        public bool? Menu { get; set; }

        public string? KaloriDegeri { get; set; }

        public string? PisirilmeSuresi { get; set; }

        public string? AlerjenUyarisi { get; set; }

        public int? UretimYeriID { get; set; }

        public bool? YerliUretim { get; set; }

        /// <summary>
        /// PlasiyerOrani is an int, so a fractional rate cannot be stored here.
        /// </summary>
        public int? PlasiyerOrani { get; set; }

        public string? IstisnaAciklama { get; set; }

        public string? TevkifatKodu { get; set; }

        public string? OTVKodu { get; set; }

        public string? OIVKodu { get; set; }

        public string? GlobalOlcuBirimKodu { get; set; }

        public string? IstisnaKodu { get; set; }

        public string? GTIPNo { get; set; }

        public decimal? OzgulKutle { get; set; }

        /// <summary>
        /// Four purchase and four sales price slots, matching in count the four-slot discount
        /// columns above.
        /// </summary>
        public decimal? AlisFiyat1 { get; set; }
        public decimal? AlisFiyat2 { get; set; }
        public decimal? AlisFiyat3 { get; set; }
        public decimal? AlisFiyat4 { get; set; }
        public decimal? SatisFiyat1 { get; set; }
        public decimal? SatisFiyat2 { get; set; }
        public decimal? SatisFiyat3 { get; set; }
        public decimal? SatisFiyat4 { get; set; }
    }
}
