/*
 * Row of ID, SirketKodu, SirketAdi and Yil, where ID and Yil start at 0.
 */
namespace ZensaRo.Application.Models.General.Entity;

public class vw_Sirketler
{
    public int ID { get; set; }
    public string? SirketKodu { get; set; }
    public string? SirketAdi { get; set; }
    public int Yil { get; set; }
}
