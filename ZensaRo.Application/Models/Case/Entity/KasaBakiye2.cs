/*
 * A balance summary keyed by desk code and name plus ParaBirimi, giving Devreden, ToplamGiris,
 * ToplamCikis and Bakiye as nullable decimals.
 */
namespace ZensaRo.Application.Models.Case.Entity;

public class KasaBakiye2
{
    public string KasaKod { get; set; }
    public string KasaIsim { get; set; }

    public string ParaBirimi { get; set; }
    public decimal? Devreden { get; set; }
    public decimal? ToplamGiris { get; set; }
    public decimal? ToplamCikis { get; set; }
    public decimal? Bakiye { get; set; }
}
