/*
 * MediatR request for the salesperson commission report: the handler parses the date strings, the
 * time strings are optional, and a null or negative PlasiyerID is sent as -1.
 */
using ZensaRo.Application.Models;
using MediatR;

namespace ZensaRo.Application.Features.QuickSalesReport.PlasiyerCommissionReport;

public class PlasiyerCommissionReportRequest : IRequest<Response<PlasiyerCommissionReportResponse>>
{
    public string StartDate { get; set; } = string.Empty;
    public string EndDate { get; set; } = string.Empty;
    public string? StartTime { get; set; }
    public string? EndTime { get; set; }
    public int? PlasiyerID { get; set; }
}
