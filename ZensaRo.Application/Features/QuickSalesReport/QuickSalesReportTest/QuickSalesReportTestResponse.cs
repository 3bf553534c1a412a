/*
 * Test report payload; Name is "Quick Sales" unless it is set otherwise.
 */
namespace ZensaRo.Application.Features.QuickSalesReport.QuickSalesReportTest;

public class QuickSalesReportTestResponse
{
    public string Name { get; set; } = "Quick Sales";
}
