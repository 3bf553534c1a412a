using ZensaRo.Application.Models;
using MediatR;

namespace ZensaRo.Application.Features.RestaurantReport.ManagerScreenSummary;

/// <summary>
/// Yönetici ekranı özet: seçilen aralıkta Toplamlar, Tahsilat Detay ve Satışlar Detay (EF SQL ile dolaylı parametrik sorgular).
/// Toplamlar: p_ToplamTutarlar (stored procedure). Tahsilat: p_TahsilatToplamlariDetay. Satışlar: Fatura doğrudan sorgu.
/// </summary>
public class ManagerScreenSummaryRequest : IRequest<Response<ManagerScreenSummaryResponse>>
{
    /// <summary>Başlangıç gün (örn: 10.01.2025 veya 2025-01-10).</summary>
    public string StartDate { get; set; } = string.Empty;
    /// <summary>Bitiş gün (örn: 12.01.2025 veya 2025-01-12).</summary>
    public string EndDate { get; set; } = string.Empty;
    /// <summary>Opsiyonel. Günlük aralığın başlangıç saati (örn: "08:00" veya "08:00:00").</summary>
    public string? StartTime { get; set; }
    /// <summary>Opsiyonel. Günlük aralığın bitiş saati (örn: "18:00" veya "18:00:00").</summary>
    public string? EndTime { get; set; }
}
