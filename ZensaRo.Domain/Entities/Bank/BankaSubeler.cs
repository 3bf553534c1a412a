/*
 * Branch of a bank, linked by BankaID, with code, name, address, contact details, two Yetkili
 * fields, a note, and audit and soft-delete fields.
 */
namespace ZensaRo.Domain.Entities.Bank;

public class BankaSubeler
{
    public int? ID { get; set; }
    /// <summary>
    /// BankaID is a non-nullable int, so an instance created without it points to bank id 0.
    /// </summary>
    public int BankaID { get; set; }
    public string? SubeKodu { get; set; }
    public string? SubeAdi { get; set; }
    public string? Adres { get; set; }
    public string? Il { get; set; }
    public string? Ilce { get; set; }
    public string? Telefon1 { get; set; }
    public string? Telefon2 { get; set; }
    public string? Faks { get; set; }
    public string Yetkili1 { get; set; }
    public string Yetkili2 { get; set; }
    public string? EMail { get; set; }
    public string? Aciklama { get; set; }
    public DateTime? KayitTarihi { get; set; }
    public string? KayitYapanKullanici { get; set; }
    public DateTime? DuzenlemeTarihi { get; set; }
    public string? DuzenlemeYapanKullanici { get; set; }
    /// <summary>
    /// Silindi is non-nullable and defaults to false on a new instance.
    /// </summary>
    public Boolean Silindi { get; set; }
    public DateTime? SilinenTarih { get; set; }
    public string? SilenKullanici { get; set; }
}
