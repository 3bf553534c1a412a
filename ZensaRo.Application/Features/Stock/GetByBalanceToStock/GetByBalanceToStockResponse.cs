/*
 * Holds the stock balance DTO with its warehouse and serial rows.
 */
using ZensaRo.Application.Models.Stock.Dtos;

namespace ZensaRo.Application.Features.Stock.GetByBalanceToStock
{
    public class GetByBalanceToStockResponse
    {
        public StBalanceDto Data { get; set; }
    }
}
