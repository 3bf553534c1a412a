/*
 * Row shapes read from the customer stored procedures (p_CariGetir/p_CariGetirID, p_CariNotlari,
 * p_CariUrunleri, p_DinamikKayitlariGetir, p_CariVirmanHareketiGetirs, p_CariHareketiGetir) and
 * the customer-movement parameter set read from p_StokParametreleri; p_CariGenelBilgileriGetir as
 * the invoice save reads it.
 */
namespace ZensaRo.Application.Models.Customer.Entity;

/// <summary>
/// A Cariler row as p_CariGetir / p_CariGetirID return it, with the currency unit text.
/// </summary>
public class CarilerV2 : Domain.Entities.Customer.Cariler
{
    public string? DovizBirimi { get; set; }
}

public class CariNotlari
{
    public int? Id { get; set; }
    public string? Not { get; set; }
    public DateTime? KayitTarihi { get; set; }
    public string? KayitYapanKullanici { get; set; }
    public int? CariID { get; set; }
}

public class CariUrunler
{
    public int? Id { get; set; }
    public int? CariID { get; set; }
    public int? MarkaId { get; set; }
    public int? ModelId { get; set; }
    public string? ImeiNo { get; set; }
    public string? PlakaNo { get; set; }
    public string? SeriNo { get; set; }
    public int? Yili { get; set; }
    public int? KM { get; set; }
    public DateTime? SatinAlmaBaslangic { get; set; }
    public DateTime? SatinAlmaBitis { get; set; }
}

public class CariOzelAlanBilgilerini
{
    public int? ID { get; set; }
    public int? ModulID { get; set; }
    public int? KontrolID { get; set; }
    public string? Deger { get; set; }
    public string? Tur { get; set; }
}

/// <summary>
/// A CariHareketleri row with the joined customer, currency, salesperson and channel columns.
/// </summary>
public class CariVirmanHareketi : Domain.Entities.Customer.CariHareketleri
{
    public string? GrupKodu1 { get; set; }
    public decimal? Bakiye { get; set; }
    public string? CariKod { get; set; }
    public string? CariIsim { get; set; }
    public string? DovizKod { get; set; }
    public string? PlasiyerKod { get; set; }
    public int? KasaID { get; set; }
    public int? PosID { get; set; }
    public int? KrediKartiID { get; set; }
    public int? HesapID { get; set; }
}

public class CariHareketleriProcedure : CariVirmanHareketi
{
    public decimal? Masraf { get; set; }
}

/// <summary>
/// Customer-movement settings (Modul "CariHareket") and the customer's risk flags.
/// </summary>
public class CariParametreleri
{
    public bool CariKodunuOtomatikVer { get; set; }
    public string? VarsayilanIslemTuru { get; set; }
    public bool DevirHareketindeDuzeltmeYapilsin { get; set; }
    public string? BA { get; set; }
    public bool RiskAsimindaDurdur { get; set; }
    public bool RiskAsimindaUyar { get; set; }
}

/// <summary>
/// The p_CariGenelBilgileriGetir row as the invoice save reads it (nullable flags and limit).
/// </summary>
public class CariGenelBilgileriGetir
{
    public int? CariID { get; set; }
    public string? CariKod { get; set; }
    public string? CariIsim { get; set; }
    public string? Adres { get; set; }
    public string? Ilce { get; set; }
    public string? Il { get; set; }
    public string? Ulke { get; set; }
    public string? UlkeKodu { get; set; }
    public string? VergiDairesi { get; set; }
    public string? VergiNumarasi { get; set; }
    public string? TCKimlikNo { get; set; }
    public string? Telefon1 { get; set; }
    public string? CepTelefonu { get; set; }
    public string? DovizKod { get; set; }
    public string? FaturaTipi { get; set; }
    public string? VarsayilanFaturaTuru { get; set; }
    public string? MailKutusu { get; set; }
    public string? EIrsaliyeMailKutusu { get; set; }
    public bool? EIrsaliyeKullanicisi { get; set; }
    public bool? KrediAsimindaUyar { get; set; }
    public bool? KrediAsimindaDurdur { get; set; }
    public decimal? RiskLimiti { get; set; }
}
