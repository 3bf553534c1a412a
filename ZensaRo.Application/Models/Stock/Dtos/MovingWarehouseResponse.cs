/*
 * Bundles three report lists for one warehouse movement response. Each list starts empty, so an
 * unfilled section serializes as an empty array.
 */
namespace ZensaRo.Application.Models.Stock.Dtos;

public class MovingWarehouseResponse
{
    public List<StockTransactionListDto> stockTransactionListDtos { get; set; } = new List<StockTransactionListDto>();
    public List<StockTransactionListTotalDto> stockTransactionListTotalDtos { get; set; } = new List<StockTransactionListTotalDto>();
    public List<StockInventoryReportDto> stockInventoryReportDtos { get; set; } =new List<StockInventoryReportDto>();
}
