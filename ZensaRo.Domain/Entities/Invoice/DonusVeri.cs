/*
 * A one-value query result: a summed amount that is NULL when nothing matched.
 */
namespace ZensaRo.Domain.Entities.Invoice;

public class DonusVeri
{
    public decimal? Tutar { get; set; }
}
