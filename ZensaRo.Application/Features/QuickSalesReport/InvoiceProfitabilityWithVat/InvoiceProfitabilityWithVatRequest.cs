using ZensaRo.Application.Models;
using MediatR;

using ZensaRo.Application.Features.QuickSalesReport.Common;

namespace ZensaRo.Application.Features.QuickSalesReport.InvoiceProfitabilityWithVat;

/// <summary>
/// Request for invoice profitability with VAT report (barkod, belgeno, stokad, grup, doviz, miktar, giris, cikis, kar, kardeger, netgiris, stokmaliyet, adsoyad, faturatarih, faturaturu, gkod).
/// </summary>
public class InvoiceProfitabilityWithVatRequest : IRequest<Response<InvoiceProfitabilityWithVatResponse>>, IDateTimeRangeRequest
{
    /// <summary>
    /// Start date. Accepts dd.MM.yyyy, d.M.yyyy, dd.MM.yy, yyyy-MM-dd (e.g. 01.01.2026).
    /// </summary>
    public string StartDate { get; set; } = string.Empty;

    /// <summary>
    /// End date. Accepts dd.MM.yyyy, d.M.yyyy, dd.MM.yy, yyyy-MM-dd (e.g. 01.01.2026).
    /// </summary>
    public string EndDate { get; set; } = string.Empty;

    /// <summary>
    /// Start time. Accepts hh:mm:ss or hh:mm (e.g. 08:00). Optional: when provided with EndTime, date range uses Date+StartTime to Date+EndTime.
    /// </summary>
    public string? StartTime { get; set; }

    /// <summary>
    /// End time. Accepts hh:mm:ss or hh:mm (e.g. 18:00). Optional: when provided with StartTime, date range uses Date+StartTime to Date+EndTime.
    /// </summary>
    public string? EndTime { get; set; }
}
