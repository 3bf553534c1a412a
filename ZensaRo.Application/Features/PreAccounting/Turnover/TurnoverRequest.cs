using MediatR;
using ZensaRo.Application.Models;

namespace ZensaRo.Application.Features.PreAccounting.Turnover;

/// <summary>
/// Belirtilen tarih ve saat aralığındaki faturaları ciro listesi olarak döndürür.
/// </summary>
public class TurnoverRequest : IRequest<Models.Response<TurnoverResponse>>
{
    /// <summary>
    /// Fatura tarihi başlangıcı. İçindeki 'z' karakterleri ':' ile değiştirilip
    /// tarih olarak çözülür.
    /// </summary>
    public string StartDate { get; set; } = string.Empty;

    /// <summary>
    /// Fatura tarihi bitişi - aynı formatlar kabul edilir.
    /// </summary>
    public string EndDate { get; set; } = string.Empty;

    /// <summary>
    /// Tarih aralığının başlangıç saati.
    /// Desteklenen formatlar: "09:00:00", "09:00", "09:0:0", "09z0z0" (z ayraçları
    /// otomatik ':' ile değiştirilir),
    /// boş bırakılırsa "00:00:00" kabul edilir.
    /// Bu değerden itibaren başlayan faturalar dahil edilir.
    /// </summary>
    public string? StartTime { get; set; }

    /// <summary>
    /// Tarih aralığının bitiş saati.
    /// Desteklenen formatlar: "18:40:59", "18:40", "18:4:5", "18z4z5" (z'ler :'e dönüşür),
    /// boş bırakılırsa "23:59:59" kabul edilir.
    /// Bu değere kadar olan faturalar dahil edilir.
    /// </summary>
    public string? EndTime { get; set; }
}
