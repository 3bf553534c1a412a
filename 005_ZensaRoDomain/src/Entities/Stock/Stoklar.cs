namespace ZensaRo.Domain.Entities.Stock;

public class Stoklar : ZensaRo.Domain.Abstractions.Entity
{
}
