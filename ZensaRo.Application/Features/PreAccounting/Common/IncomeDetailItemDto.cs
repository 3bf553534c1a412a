/*
 * Describes one cash-register movement line with nullable name, type, date, document number,
 * description and amount, so absent values travel as null.
 */
namespace ZensaRo.Application.Features.PreAccounting.Common;

public class IncomeDetailItemDto
{
    public string? CashRegisterName { get; set; }
    public string? MovementType { get; set; }
    public DateTime? TransactionDate { get; set; }
    public string? DocumentNo { get; set; }
    public string? Description { get; set; }
    public decimal? Amount { get; set; }
}
