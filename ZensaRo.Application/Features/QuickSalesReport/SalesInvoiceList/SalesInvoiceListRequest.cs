/*
 * Adisyon / satış fiş listesi request: two dates with optional times, optional waiter user names
 * and an optional salesperson (null or negative: all).
 */
namespace ZensaRo.Application.Features.QuickSalesReport.SalesInvoiceList;

public class SalesInvoiceListRequest : IRequest<Response<SalesInvoiceListResponse>>
{
    public string StartDate { get; set; } = string.Empty;
    public string EndDate { get; set; } = string.Empty;
    public string? StartTime { get; set; }
    public string? EndTime { get; set; }
    public List<string>? UserNames { get; set; }
    public int? PlasiyerID { get; set; }
}
