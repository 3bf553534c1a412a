/*
 * One page of uncounted stocks with the totals of the whole result.
 */
using ZensaRo.Application.Models.Stock.Entity;

namespace ZensaRo.Domain.Entities.Stock;

public class GetSayilmayanStoklarListesiResponse
{
    public List<SayilmayanStoklarListesi> SayilmayanStoklarListesi { get; set; }
    public int TotalCount { get; set; }
    public int TotalPages { get; set; }
    public int PageNumber { get; set; }
    public int PageSize { get; set; }
}
