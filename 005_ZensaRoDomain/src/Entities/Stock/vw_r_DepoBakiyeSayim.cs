namespace ZensaRo.Domain.Entities.Stock;

public class vw_r_DepoBakiyeSayim
{
}
