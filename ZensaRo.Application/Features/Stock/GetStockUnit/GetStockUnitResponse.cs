/*
 * Holds the list of units mapped for one stock item.
 */
using ZensaRo.Application.Models.Stock.Dtos;

namespace ZensaRo.Application.Features.Stock.GetStockUnit;

public class GetStockUnitResponse
{
    public List<StockUnitDto> Data { get; set; }
}
