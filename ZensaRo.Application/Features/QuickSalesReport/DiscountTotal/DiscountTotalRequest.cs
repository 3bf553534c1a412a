/*
 * Carries the report window as text; the handler parses the date strings and the times are
 * optional, so they may be null.
 */
using ZensaRo.Application.Features.QuickSalesReport.Common;
using ZensaRo.Application.Models;
using MediatR;

namespace ZensaRo.Application.Features.QuickSalesReport.DiscountTotal;

/// <summary>
/// İndirim Toplamı – Fatura tablosundaki AltIskonto > 0.
/// Data = tarih aralığındaki günlük indirim toplamları; Total = toplam; Items = fatura bilgileri (FaturaNo, Tarih, İndirim).
/// </summary>
public class DiscountTotalRequest : IRequest<Response<DiscountTotalResponse>>
{
    public string StartDate { get; set; } = string.Empty;
    public string EndDate { get; set; } = string.Empty;
    /// <summary>
    /// When null, blank or unparseable, the start stays at midnight and the end falls back to
    /// 23:59:59.
    /// </summary>
    public string? StartTime { get; set; }
    public string? EndTime { get; set; }
}
