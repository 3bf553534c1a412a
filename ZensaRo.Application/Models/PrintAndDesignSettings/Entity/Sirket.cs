/*
 * Describes the company shown on printed documents: identity, tax office and number, location,
 * phones, bank account lines, web contacts and a logo. The StringLength attributes set the maximum
 * lengths that DataAnnotations validation checks and that an Entity Framework model can use for
 * column sizes. They do not truncate a value when it is assigned.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace ZensaRo.Application.Models.PrintAndDesignSettings.Entity;
public class Sirket
{
    [StringLength(30)]
    public string? SirketKodu { get; set; }
    [StringLength(1000)]
    public string? SirketAdi { get; set; }
    [StringLength(50)]
    public string? VergiDairesi { get; set; }
    [StringLength(50)]
    public string? VergiNumarasi { get; set; }
    [StringLength(50)]
    public string? Il { get; set; }
    [StringLength(50)]
    public string? Ilce { get; set; }
    [StringLength(50)]
    public string? Ulke { get; set; }
    [StringLength(1000)]
    public string? Adres { get; set; }
    [StringLength(40)]
    public string? Telefon1 { get; set; }
    [StringLength(40)]
    public string? Telefon2 { get; set; }
    [StringLength(40)]
    public string? Telefon3 { get; set; }
    [StringLength(40)]
    public string? Faks { get; set; }
    /// <summary>
    /// KurulusTarihi has no length rule and is nullable, so an unset date stays null.
    /// </summary>
    public DateTime? KurulusTarihi { get; set; }
    [StringLength(250)]
    public string? BankaHesap1 { get; set; }
    [StringLength(250)]
    public string? BankaHesap2 { get; set; }
    [StringLength(250)]
    public string? BankaHesap3 { get; set; }
    [StringLength(250)]
    public string? BankaHesap4 { get; set; }
    [StringLength(250)]
    public string? EMail { get; set; }
    [StringLength(250)]
    public string? WebAdres { get; set; }
    [StringLength(40)]
    public string? YetkiliTelefon1 { get; set; }
    [StringLength(40)]
    public string? YetkiliTelefon2 { get; set; }
    [StringLength(40)]
    public string? YetkiliTelefon3 { get; set; }
    /// <summary>
    /// The Column attribute maps the picture bytes to the SQL Server image column type instead of
    /// the provider's default binary mapping.
    /// </summary>
    [Column(TypeName = "image")]
    public byte[]? Resim { get; set; }
}
