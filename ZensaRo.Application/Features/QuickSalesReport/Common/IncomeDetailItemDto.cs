/*
 * Shape of one income-detail row: register, movement type, date, document number, description and
 * amount, each nullable.
 */
namespace ZensaRo.Application.Features.QuickSalesReport.Common;

/// <summary>
/// Income Detail data item for report generation.
/// </summary>
public class IncomeDetailItemDto
{
    public string? CashRegisterName { get; set; }
    public string? MovementType { get; set; }
    public DateTime? TransactionDate { get; set; }
    public string? DocumentNo { get; set; }
    public string? Description { get; set; }
    public decimal? Amount { get; set; }
}
