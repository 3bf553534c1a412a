/*
 * Wraps the stock card DTO returned by the next-stock query.
 */
using ZensaRo.Application.Models.Stock.Dtos;
using ZensaRo.Domain.Entities.Stock;

namespace ZensaRo.Application.Features.Stock.GetByNextStock
{
    public class GetByNextStockResponse
    {
        public StockDto Data { get; set; }
    }
}
