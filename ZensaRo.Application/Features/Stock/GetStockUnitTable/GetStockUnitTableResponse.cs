/*
 * Holds the single stock unit found by unit code and stock ID.
 */
using ZensaRo.Application.Models.Stock.Dtos;

namespace ZensaRo.Application.Features.Stock.GetStockUnitTable;

public class GetStockUnitTableResponse
{
    public StockUnitDto Data { get; set; }
}
