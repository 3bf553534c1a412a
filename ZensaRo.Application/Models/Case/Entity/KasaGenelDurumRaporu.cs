/*
 * Per-desk report row with ToplamGelir, ToplamGider and Kalan; CaseGeneralStatusReportDto mirrors
 * it with English names.
 */
namespace ZensaRo.Application.Models.Case.Entity;

public class KasaGenelDurumRaporu
{
    public string KasaKod { get; set; }
    public string KasaIsim { get; set; }

    public decimal? ToplamGelir { get; set; }
    public decimal? ToplamGider { get; set; }
    public decimal? Kalan { get; set; }
}
