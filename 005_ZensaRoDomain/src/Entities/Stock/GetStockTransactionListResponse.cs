namespace ZensaRo.Domain.Entities.Stock;

public class GetStockTransactionListResponse
{
}
