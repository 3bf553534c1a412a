/*
 * Holds the summary result: the echoed input dates, typed totals from one procedure and loosely
 * typed detail rows from another.
 */
using System.Collections.Generic;
namespace ZensaRo.Application.Features.Dashboard.Summary
{
    public class DashboardSummaryResponse
    {
        public string StartDate { get; set; } = string.Empty;
        public string EndDate { get; set; } = string.Empty;

        // p_ToplamTutarlar çıktısı: Tip (string), Toplam (decimal)
        public List<DashboardTotalItemDto> Totals { get; set; } = new();

        // p_TahsilatToplamlariDetay: dinamik sütunlar Dictionary olarak taşınır
        public List<Dictionary<string, object?>> CollectionDetail { get; set; } = new();
    }

    /// <summary>
    /// One Tip and Toplam row. A null source value arrives as an empty type or a zero total.
    /// </summary>
    public class DashboardTotalItemDto
    {
        public string Type { get; set; } = string.Empty;
        public decimal Total { get; set; }
    }
}
