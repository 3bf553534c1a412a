/*
 * The id of one stock count row.
 */
namespace ZensaRo.Domain.Entities.Stock;

public class StokSayimIDs
{
    public int ID { get; set; }
}
