/*
 * All uncounted stocks, unpaged.
 */
using ZensaRo.Application.Models.Stock.Entity;

namespace ZensaRo.Domain.Entities.Stock;

public class GetSayilmayanStoklarListesiResponseV2
{
    /// <summary>
    /// It has no initializer, so it is null rather than empty until a caller assigns a list.
    /// </summary>
    public List<SayilmayanStoklarListesi> SayilmayanStoklarListesi { get; set; }
}
