/*
 * Wraps the single stock card DTO returned by the previous-stock query.
 */
using ZensaRo.Application.Models.Stock.Dtos;
using ZensaRo.Domain.Entities.Stock;

namespace ZensaRo.Application.Features.Stock.GetByPreviousStock
{
    public class GetByPreviousStockResponse
    {
        public StockDto Data { get; set; }
    }
}
