/*
 * Holds one customer account record. The mapped members carry identity, address, tax, contact,
 * group-code, credit-risk and audit values as plain auto-properties with no logic, so any rule on
 * their values is kept by the code that reads and writes them. The members marked [NotMapped] at
 * the end are never read or written by the data mapping. They hold payment-note details, local and
 * foreign currency debit, credit and balance figures, and group-code texts only when code sets
 * them after loading, and otherwise keep their defaults.
 */
using ZensaRo.Domain.Abstractions;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace ZensaRo.Domain.Entities.Customer;

public class Cariler : Entity
{
    /// <summary>
    /// [Key] makes CariID the primary key although its type allows null, so code reading it before
    /// a key is set must handle null.
    /// </summary>
    [Key]
    public int? CariID { get; set; }
    public int? SubelerID { get; set; }
    /// <summary>
    /// Like the other bool? members, Durum has three states, and a check such as Durum == false
    /// does not match null.
    /// </summary>
    public bool? Durum { get; set; }
    public DateTime? KayitTarihi { get; set; }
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
    /// <summary>
    /// Alici, Satici and Personel are independent flags; nothing in this class stops more than one
    /// of them being true.
    /// </summary>
    public bool? Alici { get; set; }
    public bool? Satici { get; set; }
    public bool? Personel { get; set; }
    public string? Telefon1 { get; set; }
    public string? Telefon2 { get; set; }
    public string? EMail { get; set; }
    public string? Faks { get; set; }
    public string? CepTelefonu { get; set; }
    public string? WebSite { get; set; }
    /// <summary>
    /// The six GrupKodu*ID members store ids only; the matching texts are the unmapped GrupKodu1 to
    /// GrupKodu6 members further down.
    /// </summary>
    public int? GrupKodu1ID { get; set; }
    public int? GrupKodu2ID { get; set; }
    public int? GrupKodu3ID { get; set; }
    public int? GrupKodu4ID { get; set; }
    public int? GrupKodu5ID { get; set; }
    public int? GrupKodu6ID { get; set; }
    /// <summary>
    /// HesapTuru, like Cinsiyeti, holds one character or null, never a longer code.
    /// </summary>
    public char? HesapTuru { get; set; }
    public bool? Kilitli { get; set; }
    public string? KilitAciklamasi { get; set; }
    public bool? Dovizli { get; set; }
    public int? DovizID { get; set; }
    public decimal? Iskonto1 { get; set; }
    public int? VadeGunu { get; set; }
    public decimal? ListeFiyat { get; set; }
    public string? Aciklama1 { get; set; }
    public string? Aciklama2 { get; set; }
    public string? Aciklama3 { get; set; }
    public string? Aciklama4 { get; set; }
    public string? Aciklama5 { get; set; }
    public string? Aciklama6 { get; set; }
    public bool? KrediAsimindaUyar { get; set; }
    public bool? KrediAsimindaDurdur { get; set; }
    public bool? CekSenetRiski { get; set; }
    /// <summary>
    /// This class stores RiskLimiti and the two credit flags above but never compares any balance
    /// with the limit.
    /// </summary>
    public decimal? RiskLimiti { get; set; }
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
    public char? Cinsiyeti { get; set; }
    public string? NufusIlce { get; set; }
    public string? NufusIl { get; set; }
    public string? MahalleKoy { get; set; }
    public string? CiltNo { get; set; }
    public string? AileSiraNo { get; set; }
    public string? NufusDairesi { get; set; }
    public string? VerilisNedeni { get; set; }

    public DateTime? KayitYapanTarihDB { get; set; }
    public string? KayitYapanKullanici { get; set; }
    public DateTime? DuzenlemeTarihi { get; set; }
    public string? DuzenlemeYapanKullanici { get; set; }
    /// <summary>
    /// Silindi is a plain bool, unlike most flags here, so a new instance starts as false and it
    /// can never be null.
    /// </summary>
    public bool Silindi { get; set; }
    public string? SilenKullanici { get; set; }
    public DateTime? SilinenTarih { get; set; }
    public int? AnaCariID { get; set; }
    public int? DagitimCariID { get; set; }
    public int? TeslimCariID { get; set; }
    public bool? ServisPersoneli { get; set; }
    public string? KullaniciAdi { get; set; }
    public string? Parola { get; set; }
    public string? RiskAciklama { get; set; }
    public string? CariAdi { get; set; }
    public string? CariSoyadi { get; set; }
    public bool? Avukat { get; set; }
    public string? VarsayilanFaturaTuru { get; set; }
    public string? UlkeKodu { get; set; }
    public string? FaturaTipi { get; set; }
    public string? GonderimTipi { get; set; }
    public string? MailKutusu { get; set; }
    public string? FirmaTuru { get; set; }
    public string? EIrsaliyeMailKutusu { get; set; }
    public bool? EIrsaliyeKullanicisi { get; set; }
    public string? UyariMesaji { get; set; }
    [NotMapped]
    public string? CariOdemeNotu { get; set; }
    [NotMapped]
    public decimal? OdemeTutari { get; set; }
    [NotMapped]
    public DateTime? CariOdemeTarihi { get; set; }
    [NotMapped]
    public string? OdemeNotunuKayitYapan { get; set; }
    [NotMapped]
    public DateTime? OdemeNotuKayitTarihi { get; set; }
    /// <summary>
    /// Though a blank line follows, this [NotMapped] applies to Borc, since an attribute binds to
    /// the next declaration; the attribute above DovizBorc works the same way.
    /// </summary>
    [NotMapped]

    public decimal Borc { get; set; }
    /// <summary>
    /// Borc, Alacak and Bakiye are non-nullable, so an unset value reads as 0 and cannot be told
    /// apart from a real zero; no member here computes Bakiye from the other two.
    /// </summary>
    [NotMapped]
    public decimal Alacak { get; set; }
    [NotMapped]
    public decimal Bakiye { get; set; }
    [NotMapped]
    public string? ParaBirimi { get; set; }
    [NotMapped]

    public decimal DovizBorc { get; set; }
    [NotMapped]
    public decimal DovizAlacak { get; set; }
    [NotMapped]
    public decimal DovizBakiye { get; set; }
    [NotMapped]
    public string? DovizParaBirimi { get; set; }
    [NotMapped]
    public string? DovizCinsi { get; set; }
    [NotMapped]
    public string? GrupKodu1 { get; set; }
    [NotMapped]
    public string? GrupKodu2 { get; set; }
    [NotMapped]
    public string? GrupKodu3 { get; set; }
    [NotMapped]
    public string? GrupKodu4 { get; set; }
    [NotMapped]
    public string? GrupKodu5 { get; set; }
    [NotMapped]
    public string? GrupKodu6 { get; set; }


}
