namespace ZensaRo.Application.Features.QuickSalesReport.CashRegisterSummary;

/// <summary>
/// Response model for CashRegisterSummary report: summary rows + summary metrics.
/// </summary>
public class CashRegisterSummaryResponse
{
    /// <summary>
    /// Gets or sets the list of summary rows.
    /// </summary>
    public List<CashRegisterSummaryRow> Rows { get; set; } = new();

    /// <summary>
    /// Gets or sets cash income total.
    /// </summary>
    public decimal? CashIncomeTotal { get; set; }

    /// <summary>
    /// Gets or sets POS income total.
    /// </summary>
    public object? PosIncome { get; set; }

    /// <summary>
    /// Gets or sets EFT/transfer income total.
    /// </summary>
    public object? EftTransferIncome { get; set; }

    /// <summary>
    /// Gets or sets total income.
    /// </summary>
    public decimal? TotalIncome { get; set; }

    /// <summary>
    /// Gets or sets cash expense total.
    /// </summary>
    public decimal? CashExpenseTotal { get; set; }

    /// <summary>
    /// Gets or sets POS expense.
    /// </summary>
    public decimal? PosExpense { get; set; }

    /// <summary>
    /// Gets or sets EFT/transfer expense.
    /// </summary>
    public decimal? EftTransferExpense { get; set; }

    /// <summary>
    /// Gets or sets total expense.
    /// </summary>
    public decimal? TotalExpense { get; set; }

    /// <summary>
    /// Gets or sets balance total.
    /// </summary>
    public decimal? BalanceTotal { get; set; }

    /// <summary>
    /// Gets or sets credit sales (optional).
    /// </summary>
    public object? CreditSales { get; set; }

    /// <summary>
    /// Gets or sets discounts total.
    /// </summary>
    public decimal? DiscountsTotal { get; set; }

    /// <summary>
    /// Gets or sets complimentary (ikram) total.
    /// </summary>
    public decimal? ComplimentaryTotal { get; set; }

    /// <summary>
    /// Gets or sets turnover.
    /// </summary>
    public decimal? Turnover { get; set; }

    /// <summary>
    /// Gets or sets domestic sales.
    /// </summary>
    public decimal? DomesticSales { get; set; }

    /// <summary>
    /// Gets or sets restaurant sales.
    /// </summary>
    public decimal? RestaurantSales { get; set; }

    /// <summary>
    /// Gets or sets stock balance report (optional).
    /// </summary>
    public decimal? StockBalanceReport { get; set; }
}
