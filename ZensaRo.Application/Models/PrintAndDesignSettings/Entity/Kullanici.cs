/*
 * Describes a user record for printing, with name, login, contact details, company code,
 * registration date, picture bytes and an active flag; all values are nullable, and nothing here
 * validates or transforms them.
 */
namespace ZensaRo.Application.Models.PrintAndDesignSettings.Entity;

public class Kullanici
{
    public int? ID { get; set; }
    public string? Adi { get; set; }
    public string? Soyadi { get; set; }
    public string? KullaniciAdi { get; set; }
    public string? Parola { get; set; }
    public string? CepTelefonu { get; set; }
    public string? EMail { get; set; }
    public string? Aciklama { get; set; }
    public string? Departman { get; set; }
    public string? SirketKodu { get; set; }
    public string? DahiliNo { get; set; }
    public DateTime? KayitTarihi { get; set; }
    public byte[]? Resim { get; set; }
    public bool? Aktif { get; set; }
}
