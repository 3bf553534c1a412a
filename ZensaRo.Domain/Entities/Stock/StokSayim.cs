/*
 * One stock count row of the StokSayim table.
 */
namespace ZensaRo.Domain.Entities.Stock;

public class StokSayim
{
    public int ID { get; set; }
    public int? StokID { get; set; }
    public int? DepoID { get; set; }
    public DateTime? Tarih { get; set; }
}
