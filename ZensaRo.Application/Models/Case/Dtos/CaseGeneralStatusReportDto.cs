/*
 * English-named counterpart of KasaGenelDurumRaporu: desk code and name with TotalIncome,
 * TotalExpense and Remaining.
 */
namespace ZensaRo.Application.Models.Case.Dtos;


public class CaseGeneralStatusReportDto
{
    public string CashCode { get; set; }
    public string CashName { get; set; }
    public decimal? TotalIncome { get; set; }
    public decimal? TotalExpense { get; set; }
    public decimal? Remaining { get; set; }
}
