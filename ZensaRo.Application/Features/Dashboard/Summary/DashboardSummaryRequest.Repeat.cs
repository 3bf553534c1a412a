using ZensaRo.Application.Models;
using MediatR;

namespace ZensaRo.Application.Features.Dashboard.Summary;

public class DashboardSummaryRequest : IRequest<Response<DashboardSummaryResponse>>
{
    /// <summary>Seçili tarih aralığı başlangıcı</summary>
    public string StartDate { get; set; } = string.Empty;
    
    /// <summary>Seçili tarih aralığı bitişi</summary>
    public string EndDate { get; set; } = string.Empty;
    
    /// <summary>Seçili zaman başlangıcı - Opsiyonel</summary>
    public string? StartTime { get; set; }
    
    /// <summary>Seçili zaman bitişi - Opsiyonel</summary>
    public string? EndTime { get; set; }
}
