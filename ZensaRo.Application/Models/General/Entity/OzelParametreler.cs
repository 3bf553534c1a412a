/*
 * Named parameter row that keeps its Deger as a string beside Modul; only ParametreID is
 * non-nullable.
 */
namespace ZensaRo.Application.Models.General.Entity;

public class OzelParametreler
{
    public int ParametreID { get; set; }
    public string? ParametreAdi { get; set; }
    public string? Deger { get; set; }
    public string? Modul { get; set; }
    public DateTime? KayitZamani { get; set; }
}
