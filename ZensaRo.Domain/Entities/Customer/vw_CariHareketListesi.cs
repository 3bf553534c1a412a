/*
 * Flat row that pairs one customer account movement (dates, slip number, debit and credit amounts,
 * currency figures, audit and soft-delete fields) with the full master record of that customer,
 * including contact, tax, grouping, risk, identity-document and e-document fields. Every property
 * is nullable, so a row with missing values still loads without errors. The StringLength
 * attributes cap the length of only a few movement fields. Bakiye is excluded from mapping, so it
 * stays null after loading until code sets it.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace ZensaRo.Domain.Entities.Customer;
public class vw_CariHareketListesi
{
    public int? CariHareketleriID { get; set; }
    public int? SubeID { get; set; }
    public int? CariID { get; set; }
    public DateTime? Tarih { get; set; }
    public DateTime? VadeTarihi { get; set; }
    /// <summary>
    /// StringLength is validation metadata: a value longer than 50 characters fails validation,
    /// while a shorter or null value passes.
    /// </summary>
    [StringLength(50)]
    public string? FisNo { get; set; }
    [StringLength(50)]
    public string? HareketTipi { get; set; }
    /// <summary>
    /// One-character code kept as a string rather than a char, so any longer value fails the length
    /// check of 1.
    /// </summary>
    [StringLength(1)]
    public string? BA { get; set; }
    /// <summary>
    /// Debit and credit are separate nullable amounts, so any sum over them must decide how to
    /// treat null, because decimal? addition with a null operand yields null.
    /// </summary>
    public Decimal? Borc { get; set; }
    public Decimal? Alacak { get; set; }
    /// <summary>
    /// NotMapped keeps Bakiye out of the persisted shape: it is never read from or written to the
    /// store, and it is null after loading until calling code fills it.
    /// </summary>
    [NotMapped]
    public Decimal? Bakiye { get; set; }
    /// <summary>
    /// Foreign-currency amounts, with the rate in Kur and the currency in DovizID; this class does
    /// not derive any of them from Borc or Alacak.
    /// </summary>
    public Decimal? DovizBorc { get; set; }
    public Decimal? DovizAlacak { get; set; }
    public Decimal? Kur { get; set; }
    public int? DovizID { get; set; }
    [StringLength(250)]
    public string? Aciklama { get; set; }
    public string? RestaurantAciklama { get; set; }
    public DateTime? KayitTarihi { get; set; }
    public string? KayitYapanKullanici { get; set; }
    public DateTime? DuzenlemeTarihi { get; set; }
    public string? DuzenlemeYapanKullanici { get; set; }
    /// <summary>
    /// Nullable soft-delete flag: a filter such as Silindi == false skips rows where it is null, so
    /// null and false do not behave the same here.
    /// </summary>
    public bool? Silindi { get; set; }
    public int? UstID { get; set; }
    public string? Baglanti { get; set; }
    public string? GuidID { get; set; }
    public string? RefNo { get; set; }
    public string? Tip { get; set; }
    public bool? Durum { get; set; }
    /// <summary>
    /// Fields from here on describe the customer rather than the movement, and they are carried on
    /// every movement row of that customer.
    /// </summary>
    public DateTime? CariKayitTarihi { get; set; }
    public string? CariKod { get; set; }
    public string? CariIsim { get; set; }
    public string? Adres { get; set; }
    public string? Ilce { get; set; }
    public string? Il { get; set; }
    public string? Ulke { get; set; }
    public string? Bolge { get; set; }
    public string? VergiDairesi { get; set; }
    public string? VergiNumarasi { get; set; }
    public string? TCKimlikNo { get; set; }
    public string? PostaKodu { get; set; }
    public bool? Alici { get; set; }
    public bool? Satici { get; set; }
    public bool? Personel { get; set; }
    public string? GrupKodu1 { get; set; }
    public string? GrupKodu2 { get; set; }
    public string? GrupKodu3 { get; set; }
    public string? GrupKodu4 { get; set; }
    public string? GrupKodu5 { get; set; }
    public string? GrupKodu6 { get; set; }
    public string? DovizCinsi { get; set; }
    public string? Telefon1 { get; set; }
    public string? Telefon2 { get; set; }
    public string? EMail { get; set; }
    public string? Faks { get; set; }
    public string? CepTelefonu { get; set; }
    public string? WebSite { get; set; }
    public string? HesapTuru { get; set; }
    public bool? Kilitli { get; set; }
    public string? KilitAciklamasi { get; set; }
    /// <summary>
    /// Iskonto1 and ListeFiyat are double, unlike the decimal money amounts, so they carry binary
    /// floating-point rounding.
    /// </summary>
    public double? Iskonto1 { get; set; }
    public int? VadeGunu { get; set; }
    public double? ListeFiyat { get; set; }
    public string? Aciklama1 { get; set; }
    public string? Aciklama2 { get; set; }
    public string? Aciklama3 { get; set; }
    public string? Aciklama4 { get; set; }
    public string? Aciklama5 { get; set; }
    public string? Aciklama6 { get; set; }
    public string? AnaCariKod { get; set; }
    public string? AnaCariIsim { get; set; }
    public string? DagitimCariKod { get; set; }
    public string? DagitimCariIsim { get; set; }
    public int? AnaCariID { get; set; }
    public int? DagitimCariID { get; set; }
    public int? GrupKodu1ID { get; set; }
    public int? GrupKodu2ID { get; set; }
    public int? GrupKodu3ID { get; set; }
    public int? GrupKodu4ID { get; set; }
    public int? GrupKodu5ID { get; set; }
    public int? GrupKodu6ID { get; set; }
    /// <summary>
    /// Credit and risk settings; RiskLimiti is only stored here, and this class performs no limit
    /// check.
    /// </summary>
    public bool? KrediAsimindaUyar { get; set; }
    public bool? CekSenetRiski { get; set; }
    public Decimal? RiskLimiti { get; set; }
    /// <summary>
    /// Identity-document fields, all free-text strings apart from DogumTarihi.
    /// </summary>
    public string? CuzdanTipi { get; set; }
    public string? CuzdanSeri { get; set; }
    public string? SeriNo { get; set; }
    public string? NufusTCKimlikNo { get; set; }
    public string? BabaAdi { get; set; }
    public string? AnaAdi { get; set; }
    public string? DogumYeri { get; set; }
    public DateTime? DogumTarihi { get; set; }
    public string? MedeniHali { get; set; }
    public string? Uyrugu { get; set; }
    public string? Cinsiyeti { get; set; }
    public string? NufusIlce { get; set; }
    public string? NufusIl { get; set; }
    public string? MahalleKoy { get; set; }
    public string? CiltNo { get; set; }
    public string? AileSiraNo { get; set; }
    public string? NufusDairesi { get; set; }
    public string? VerilisNedeni { get; set; }
    public bool? DovizHareketineIsle { get; set; }
    public string? FaturaGrupKodu { get; set; }
    public string? FaturaGrupKod { get; set; }
    /// <summary>
    /// E-document fields; ETTN is a plain string with no format check.
    /// </summary>
    public string? GibBelge { get; set; }
    public string? GibBelgeNo { get; set; }
    public string? GibBelgeTipi { get; set; }
    public string? GibBelgeTuru { get; set; }
    public string? ETTN { get; set; }
}
