/*
 * Report rows as dictionaries from column name to value; Data starts as an empty list.
 */
namespace ZensaRo.Application.Features.QuickSalesReport.PlasiyerCommissionReport;

public class PlasiyerCommissionReportResponse
{
    public List<Dictionary<string, object?>> Data { get; set; } = new();
}
