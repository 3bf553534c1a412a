/*
 * Filter of the uncounted-stock lists: date range, optional warehouse and six group codes.
 */
namespace ZensaRo.Domain.Entities.Stock;

public class ResetUncountedStocksFilter
{
    public DateTime StartDate { get; set; }
    public DateTime EndDate { get; set; }
    public bool UseWarehouse { get; set; }
    public int WarehouseID { get; set; }
    public string? Group1 { get; set; }
    public string? Group2 { get; set; }
    public string? Group3 { get; set; }
    public string? Group4 { get; set; }
    public string? Group5 { get; set; }
    public string? Group6 { get; set; }
}
