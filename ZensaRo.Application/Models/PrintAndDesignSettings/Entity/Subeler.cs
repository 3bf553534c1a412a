/*
 * Describes one branch for printing, with an active flag, code, name, contact person, address
 * parts, two phones and a fax, all nullable and with no length or format checks.
 */
namespace ZensaRo.Application.Models.PrintAndDesignSettings.Entity;

public class Subeler
{
    public bool? Aktif { get; set; }
    public string? SubeKodu { get; set; }
    public string? SubeAdi { get; set; }
    public string? Yetkilisi { get; set; }
    public string? Adres { get; set; }
    public string? Il { get; set; }
    public string? Ilce { get; set; }
    public string? Ulke { get; set; }
    public string? Telefon1 { get; set; }
    public string? Telefon2 { get; set; }
    public string? Faks { get; set; }
}
