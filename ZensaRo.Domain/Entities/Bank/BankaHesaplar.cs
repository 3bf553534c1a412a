/*
 * Bank account record tied to a bank through BankaID and a branch through SubeID, holding codes,
 * account number, IBAN, name, type, currency and lock state. It also carries TaksitSayisi, Limit,
 * KesimGunu, OdemeGunu, SonKullanma and the Baslangic and Bitis range fields.
 */
namespace ZensaRo.Domain.Entities.Bank;

public class BankaHesaplar
{
    public int? ID { get; set; }
    public int? BankaID { get; set; }
    public int? SubeID { get; set; }
    public string? Tip { get; set; }
    public string? HesapKodu { get; set; }
    public string? HesapNo { get; set; }
    public string? IBAN { get; set; }
    public string? HesapAdi { get; set; }
    public string? HesapTipi { get; set; }
    public string? DovizTipi { get; set; }
    public DateTime? AcilisTarihi { get; set; }
    public bool? Kilitli { get; set; }
    public string? KilitAciklama { get; set; }
    public DateTime? KayitTarihi { get; set; }
    public string? KayitYapanKullanici { get; set; }
    public DateTime? DuzenlemeTarihi { get; set; }
    public string? DuzenlemeYapanKullanici { get; set; }
    /// <summary>
    /// Silindi is a non-nullable Boolean here, so a new instance defaults to false, not null.
    /// </summary>
    public Boolean Silindi { get; set; }
    public DateTime? SilinenTarih { get; set; }
    public string? SilenKullanici { get; set; }
    public int? UstID { get; set; }
    public int? TaksitSayisi { get; set; }
    public bool? Kullan { get; set; }
    public decimal? Limit { get; set; }
    /// <summary>
    /// KesimGunu and OdemeGunu are plain ints with no range check, so any value is accepted,
    /// including 0 or a number above 31.
    /// </summary>
    public int? KesimGunu { get; set; }
    public int? OdemeGunu { get; set; }
    public string? Aciklama1 { get; set; }
    public string? Aciklama2 { get; set; }
    public bool? Aktif { get; set; }
    /// <summary>
    /// SonKullanma is text, so it is stored exactly as given, in whatever format.
    /// </summary>
    public string? SonKullanma { get; set; }
    public int? Baslangic { get; set; }
    public int? Bitis { get; set; }
    public int? EkNumara { get; set; }
}
