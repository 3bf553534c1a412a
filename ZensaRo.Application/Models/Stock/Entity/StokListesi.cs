/*
 * Holds one row of p_StokListesi_StokListele: the stock card columns with the row order, balance,
 * group names and the four purchase and sales prices.
 */
namespace ZensaRo.Application.Models.Stock.Entity
{
    /// <summary>
    /// Every member is nullable, StokID included, so code reading a row must allow null in any
    /// column; the class has no methods or defaults.
    /// </summary>
    public class StokListesi
    {
        /// <summary>
        /// Sira is text here, while StokSerileriGetir holds its Sira as int?, so the two cannot be
        /// compared without conversion.
        /// </summary>
        public string? Sira { get; set; }
        public int? StokID { get; set; }
        public bool? Durumu { get; set; }
        public DateTime? KayitTarihi { get; set; }
        public string? StokKod { get; set; }
        public string? StokIsim { get; set; }
        public string? Barkod { get; set; }
        public string? OlcuBirimi { get; set; }
        public decimal? Bakiye { get; set; }
        /// <summary>
        /// These are raw bytes in no stated format; nothing here reads or checks them.
        /// </summary>
        public byte[]? YerliUretimResim { get; set; }
        public string? UretimYeriAdi { get; set; }
        /// <summary>
        /// The six group slots are spread by number over GrupKoduN, GrupIsimN and GrupKoduNID; the
        /// six ID properties follow all twelve text properties rather than sitting beside them.
        /// </summary>
        public string? GrupKodu1 { get; set; }
        public string? GrupIsim1 { get; set; }
        public string? GrupKodu2 { get; set; }
        public string? GrupIsim2 { get; set; }
        public string? GrupKodu3 { get; set; }
        public string? GrupIsim3 { get; set; }
        public string? GrupKodu4 { get; set; }
        public string? GrupIsim4 { get; set; }
        public string? GrupKodu5 { get; set; }
        public string? GrupIsim5 { get; set; }
        public string? GrupKodu6 { get; set; }
        public string? GrupIsim6 { get; set; }
        public int? GrupKodu1ID { get; set; }
        public int? GrupKodu2ID { get; set; }
        public int? GrupKodu3ID { get; set; }
        public int? GrupKodu4ID { get; set; }
        public int? GrupKodu5ID { get; set; }
        public int? GrupKodu6ID { get; set; }
        public string? Aciklama1 { get; set; }
        public string? Aciklama2 { get; set; }
        public string? Aciklama3 { get; set; }
        public string? Aciklama4 { get; set; }
        /// <summary>
        /// Marka and Model text appear near the end of the class, but RenkID has no text
        /// counterpart here.
        /// </summary>
        public int? MarkaID { get; set; }
        public int? ModelID { get; set; }
        public int? RenkID { get; set; }
        public decimal? KdvAlis { get; set; }
        public decimal? KdvSatis { get; set; }
        public decimal? Oiv { get; set; }
        public decimal? Otv { get; set; }
        public decimal? OtvFiyat { get; set; }
        /// <summary>
        /// These are two separate ints rather than one value; nothing here combines them.
        /// </summary>
        public int? TevkifatPay { get; set; }
        public int? TevkifatPayda { get; set; }
        /// <summary>
        /// IskontoAlis and IskontoSatis each come in four numbered slots, numbered like
        /// AlisFiyat1-4 and SatisFiyat1-4 at the end.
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
        /// <summary>
        /// These flags are bool?, so null is a third state; a test such as == true treats null as
        /// false.
        /// </summary>
        public bool? LimitUyarisi { get; set; }
        public bool? LimitDisindaIslemiDurdur { get; set; }
        public bool? EksiBakiyeUyarisi { get; set; }
        public bool? EksiBakiyedeIslemiDurdur { get; set; }
        public bool? StokKilitle { get; set; }
        public string? KayitYapanKullanici { get; set; }
        public string? DuzenlemeYapanKullanici { get; set; }
        public DateTime? DuzenlemeTarihi { get; set; }
        /// <summary>
        /// Silindi is bool? here, as in StokSayimListesi and StokSerileriGetir, but int? in
        /// Dizaynlar.
        /// </summary>
        public bool? Silindi { get; set; }
        public string? SilenKullanici { get; set; }
        public DateTime? SilinenTarih { get; set; }
        public string? SeriOnDeger { get; set; }
        public bool? GiristeSeriKullan { get; set; }
        public bool? CikistaSeriKullan { get; set; }
        public string? UreticiKodu { get; set; }
        public string? StokBilgi { get; set; }
        public bool? Hizmet { get; set; }
        public bool? TeraziUrunu { get; set; }
        public bool? YerliUretim { get; set; }
        public string? Marka { get; set; }
        public string? Model { get; set; }
        /// <summary>
        /// These are nullable like the rest, so adding a null price to a number yields null under
        /// C# lifted operators; apply ?? 0 when summing.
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
