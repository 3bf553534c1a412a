/*
 * Result of the bank summary, with one item per account holding its code and summed income and
 * expense. Data starts empty rather than null.
 */
namespace ZensaRo.Application.Features.RestaurantReport.BankTransactionsSummary;

public class BankTransactionsSummaryResponse
{
    public List<BankTransactionsSummaryItemDto> Data { get; set; } = new();
}

public class BankTransactionsSummaryItemDto
{
    public string? Account { get; set; }
    public decimal? Income { get; set; }
    public decimal? Expense { get; set; }
}
