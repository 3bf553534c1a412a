/*
 * Holds the rows from one price-list call, plus TotalPages, TotalCount, PageNumber and PageSize as
 * the handler computed them.
 */
using ZensaRo.Application.Models.Stock.Dtos;

namespace ZensaRo.Application.Features.Stock.GetStockPriceList;

public class GetStockPriceListResponse
{
    public List<StockPriceListDto> Data { get; set; }

    public int TotalPages { get; set; }

    public int TotalCount { get; set; }

    public int PageNumber { get; set; }

    public int PageSize { get; set; }
}
