using MediatR;
using ZensaRo.Application.Models;

namespace ZensaRo.Application.Features.RestaurantReport.IncomeEftTransferList;

/// <summary>
/// Income EFT/Havale listesi isteği
/// </summary>
public class IncomeEftTransferListRequest : IRequest<Response<IncomeEftTransferListResponse>>
{
    /// <summary>Başlangıç tarihi (örn: 01.01.2025 veya 2025-01-01)</summary>
    public string StartDate { get; set; } = string.Empty;
    /// <summary>Başlangıç saati (opsiyonel, örn: 08:00 veya 08:00:00)</summary>
    public string? StartTime { get; set; }
    /// <summary>Bitiş tarihi (örn: 31.01.2025 veya 2025-01-31)</summary>
    public string EndDate { get; set; } = string.Empty;
    /// <summary>Bitiş saati (opsiyonel, örn: 23:59 veya 23:59:59)</summary>
    public string? EndTime { get; set; }
}
