/*
 * One page of stock balance rows (incoming and outgoing quantities from StokHareketleri, balance
 * and unit from vw_Stoklar) with the paging figures.
 */
namespace ZensaRo.Application.Features.PreAccounting.StockBalanceList;

public class StockBalanceListResponse
{
    public List<StockBalanceListItemDto> Data { get; set; } = new();
    public int TotalPages { get; set; }
    public int TotalCount { get; set; }
    public int PageNumber { get; set; }
    public int PageSize { get; set; }
}

public class StockBalanceListItemDto
{
    public int? StockId { get; set; }
    public string? StockCode { get; set; }
    public string? StockName { get; set; }
    public decimal? InQuantity { get; set; }
    public decimal? OutQuantity { get; set; }
    public decimal? Balance { get; set; }
    public string? Unit { get; set; }
}
