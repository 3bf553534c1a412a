namespace ZensaRo.Domain.Entities.Stock;

public class GetSayilmayanStoklarListesiResponseV2
{
}
