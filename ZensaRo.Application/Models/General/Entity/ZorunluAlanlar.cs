/*
 * Row pairing a Modul with a KontrolIsmi under a non-nullable ID.
 */
namespace ZensaRo.Application.Models.General.Entity;

public class ZorunluAlanlar
{
    public int ID { get; set; }
    public string? Modul { get; set; }
    public string? KontrolIsmi { get; set; }
}
