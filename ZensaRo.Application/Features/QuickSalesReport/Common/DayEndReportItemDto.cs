/*
 * Shape of one day-end report row: an optional date, text and decimal amount.
 */
namespace ZensaRo.Application.Features.QuickSalesReport.Common;

/// <summary>
/// Day-End Report data item for report generation.
/// </summary>
public class DayEndReportItemDto
{
    public DateTime? Tarih { get; set; }
    public string? Aciklama { get; set; }
    public decimal? Tutar { get; set; }
}
