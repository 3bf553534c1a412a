/*
 * Filter of the stock label list; empty lists and strings mean no filter.
 */
namespace ZensaRo.Domain.Entities.Stock;

public class StockLabelsPrintingFilter
{
    /// <summary>
    /// Status is a list of bool, so one filter can ask for true, false or both at once.
    /// </summary>
    public List<bool>? Status { get; set; }
    public List<int>? Group1Ids { get; set; }
    public List<int>? Group2Ids { get; set; }
    public List<int>? Group3Ids { get; set; }
    public List<int>? Group4Ids { get; set; }
    public List<int>? Group5Ids { get; set; }
    public List<int>? Group6Ids { get; set; }
    public List<int>? BrandIds { get; set; }
    public List<int>? ModelIds { get; set; }
    public string? StockCodeStart { get; set; }
    public string? StockCodeEnd { get; set; }
    public string? StockName { get; set; }
    public string? Barcode { get; set; }
    public int? StockId { get; set; }
    /// <summary>
    /// BalanceMin and BalanceMax are separate nullable bounds, so either end of the balance range
    /// can stay open.
    /// </summary>
    public decimal? BalanceMin { get; set; }
    public decimal? BalanceMax { get; set; }
    public bool? ExcludeZeroBalance { get; set; }
    public bool? ExcludeNegativeBalance { get; set; }
    public bool? StocksWithChangingPrice { get; set; }
    public DateTime? StockPriceChangeDate1 { get; set; }
    public DateTime? StockPriceChangeDate2 { get; set; }
    public string? SortColumn { get; set; }
    public string? isAscDsc { get; set; }
    /// <summary>
    /// PageNumber and PageSize are plain ints that stay 0 when a request leaves them out, and the
    /// filter does no range check of its own.
    /// </summary>
    public int PageNumber { get; set; }
    public int PageSize { get; set; }
    /// <summary>
    /// GetGroupCodes and GetPrices default to false when they are omitted, unlike the nullable
    /// flags above, which can stay null.
    /// </summary>
    public bool GetGroupCodes { get; set; }
    public bool GetPrices { get; set; }
}
