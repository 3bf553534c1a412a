/*
 * Flat record of one account's general data: ids and codes for itself and two linked accounts,
 * address and contact text, status and role flags, pricing and risk figures, six group codes, six
 * descriptions and further text fields. Every string starts empty and every number at 0, so a new
 * instance has no nulls except DogumTarihi. Nothing here tells an unset value from a real zero,
 * false or blank.
 */
namespace ZensaRo.Application.Models.Customer.Entity;

public class CariGenelBilgileri
{
    /// <summary>
    /// CariID is a non-nullable int, so an instance that was never given an id reads 0, not null.
    /// </summary>
    public int CariID { get; set; }
    public string FirmaTuru { get; set; } = string.Empty;
    /// <summary>
    /// AnaCariID and DagitimCariID each have a code string beside them; the class keeps each id and
    /// its code independently, so changing one does not update the other.
    /// </summary>
    public int AnaCariID { get; set; }
    public int DagitimCariID { get; set; }
    public string AnaCariKod { get; set; } = string.Empty;
    public string DagitimCariKod { get; set; } = string.Empty;
    public string CariKod { get; set; } = string.Empty;
    public string CariIsim { get; set; } = string.Empty;
    public string Adres { get; set; } = string.Empty;
    public string Ilce { get; set; } = string.Empty;
    public string Il { get; set; } = string.Empty;
    public string Ulke { get; set; } = string.Empty;
    public string Bolge { get; set; } = string.Empty;
    public string VergiDairesi { get; set; } = string.Empty;
    public string VergiNumarasi { get; set; } = string.Empty;
    /// <summary>
    /// TCKimlikNo and NufusTCKimlikNo are separate properties, and nothing here copies one into the
    /// other.
    /// </summary>
    public string TCKimlikNo { get; set; } = string.Empty;
    public string PostaKodu { get; set; } = string.Empty;
    public string Telefon1 { get; set; } = string.Empty;
    public string Telefon2 { get; set; } = string.Empty;
    public string EMail { get; set; } = string.Empty;
    public string Faks { get; set; } = string.Empty;
    public string CepTelefonu { get; set; } = string.Empty;
    public string WebSite { get; set; } = string.Empty;
    /// <summary>
    /// The bool flags from Durum through Kilitli start false, so an unset flag cannot be told from
    /// one set to false.
    /// </summary>
    public bool Durum { get; set; }
    /// <summary>
    /// KayitTarihi is a non-nullable DateTime, so unless it is set it holds DateTime.MinValue
    /// rather than null.
    /// </summary>
    public DateTime KayitTarihi { get; set; }
    public bool Alici { get; set; }
    public bool Satici { get; set; }
    public bool Avukat { get; set; }
    public bool Personel { get; set; }
    public bool EIrsaliyeKullanicisi { get; set; }
    public bool Dovizli { get; set; }
    public bool Kilitli { get; set; }
    public decimal Iskonto1 { get; set; }
    public string FaturaTipi { get; set; } = string.Empty;
    public int VadeGunu { get; set; }
    public decimal ListeFiyat { get; set; }
    /// <summary>
    /// KrediAsimindaUyar and KrediAsimindaDurdur are independent: both, one or neither may be true,
    /// and this class does not combine them.
    /// </summary>
    public bool KrediAsimindaUyar { get; set; }
    public bool KrediAsimindaDurdur { get; set; }
    public string GonderimTipi { get; set; } = string.Empty;
    public string MailKutusu { get; set; } = string.Empty;
    public bool CekSenetRiski { get; set; }
    /// <summary>
    /// RiskLimiti starts at 0, like Iskonto1 and ListeFiyat, so 0 is also what an unset limit reads
    /// as.
    /// </summary>
    public decimal RiskLimiti { get; set; }
    public string UlkeKodu { get; set; } = string.Empty;
    public string VarsayilanFaturaTuru { get; set; } = string.Empty;
    public string EIrsaliyeMailKutusu { get; set; } = string.Empty;
    public string UyariMesaji { get; set; } = string.Empty;
    /// <summary>
    /// The six group codes are kept as text only, unlike InvoiceInformationDto, which carries
    /// GroupCode1Id beside GroupCode1.
    /// </summary>
    public string GrupKodu1 { get; set; } = string.Empty;
    public string GrupKodu2 { get; set; } = string.Empty;
    public string GrupKodu3 { get; set; } = string.Empty;
    public string GrupKodu4 { get; set; } = string.Empty;
    public string GrupKodu5 { get; set; } = string.Empty;
    public string GrupKodu6 { get; set; } = string.Empty;
    public string HesapTuru { get; set; } = string.Empty;
    public string DovizKod { get; set; } = string.Empty;
    public string KilitAciklamasi { get; set; } = string.Empty;
    public string Aciklama1 { get; set; } = string.Empty;
    public string Aciklama2 { get; set; } = string.Empty;
    public string Aciklama3 { get; set; } = string.Empty;
    public string Aciklama4 { get; set; } = string.Empty;
    public string Aciklama5 { get; set; } = string.Empty;
    public string Aciklama6 { get; set; } = string.Empty;
    public string RiskAciklama { get; set; } = string.Empty;
    public string CuzdanTipi { get; set; } = string.Empty;
    public string CuzdanSeri { get; set; } = string.Empty;
    public string SeriNo { get; set; } = string.Empty;
    public string NufusTCKimlikNo { get; set; } = string.Empty;
    public string AnaAdi { get; set; } = string.Empty;
    public string BabaAdi { get; set; } = string.Empty;
    /// <summary>
    /// DogumTarihi is the only nullable property in the class, so it alone can tell "not given"
    /// apart from a value.
    /// </summary>
    public DateTime? DogumTarihi { get; set; }
    public string DogumYeri { get; set; } = string.Empty;
    public string MedeniHali { get; set; } = string.Empty;
    public string Uyrugu { get; set; } = string.Empty;
    public string Cinsiyeti { get; set; } = string.Empty;
    public string NufusIlce { get; set; } = string.Empty;
    public string NufusIl { get; set; } = string.Empty;
    public string MahalleKoy { get; set; } = string.Empty;
    public string CiltNo { get; set; } = string.Empty;
    public string AileSiraNo { get; set; } = string.Empty;
    public string NufusDairesi { get; set; } = string.Empty;
    public string VerilisNedeni { get; set; } = string.Empty;
    public string TeslimCariKod { get; set; } = string.Empty;
    public bool ServisPersoneli { get; set; }
    public string KullaniciAdi { get; set; } = string.Empty;
    public string Parola { get; set; } = string.Empty;
}
