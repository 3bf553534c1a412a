/*
 * A balance line for one ParaBirimi with Borc, Alacak, Bakiye and Devir; CaseBalanceDto mirrors it
 * field for field.
 */
namespace ZensaRo.Application.Models.Case.Entity;

public class KasaBakiye
{
    public string ParaBirimi { get; set; }
    public string ParaCinsi { get; set; }
    public decimal? Borc { get; set; }
    public decimal? Alacak { get; set; }
    public decimal? Bakiye { get; set; }
    public decimal? Devir { get; set; }
}
