/*
 * The balance of one stock in one warehouse, summed from the vw_r_DepoBakiye view.
 */
namespace ZensaRo.Domain.Entities.Stock;

public class vw_r_DepoBakiyeSayim
{
    public int? DepoID { get; set; }
    public string? StokKodu { get; set; }
    public string? StokIsim { get; set; }
    public string? DepoIsim { get; set; }
    public decimal? ToplamMiktar { get; set; }
}
