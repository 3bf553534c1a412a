/*
 * Filter of the stock movement report; every field is optional.
 */
namespace ZensaRo.Domain.Entities.Stock;

public class StockTransactionListFilter
{
    /// <summary>
    /// StatusIds holds one nullable bool, and each GroupCodeNIds and WarehouseIdIds holds one
    /// nullable int rather than a list as in the label filter, so each can select at most one
    /// value.
    /// </summary>
    public bool? StatusIds { get; set; }
    public string? StockCodeStart { get; set; }
    public string? StockCodeEnd { get; set; }
    public string? StockName { get; set; }
    public int? StockId { get; set; }
    public string? Barcode { get; set; }
    public string? DocumentNumber { get; set; }
    public int? CustomerId { get; set; }
    public int? GroupCode1Ids { get; set; }
    public int? GroupCode2Ids { get; set; }
    public int? GroupCode3Ids { get; set; }
    public int? GroupCode4Ids { get; set; }
    public int? GroupCode5Ids { get; set; }
    public int? GroupCode6Ids { get; set; }
    public int? WarehouseIdIds { get; set; }
    /// <summary>
    /// TransactionDateStart and TransactionDateEnd are separate nullable bounds, so either end of
    /// the date range can stay open.
    /// </summary>
    public DateTime? TransactionDateStart { get; set; }
    public DateTime? TransactionDateEnd { get; set; }
    public string? SortColumn { get; set; }
    public string? isAscDsc { get; set; }
}
