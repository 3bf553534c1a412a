/*
 * MediatR request for the dashboard summary. Dates arrive as text and are parsed by the handler,
 * and the optional times are checked by both the validator and the handler.
 */
using ZensaRo.Application.Models;
using MediatR;
namespace ZensaRo.Application.Features.Dashboard.Summary
{
    /// <summary>
    /// If both times are left blank, the window covers whole days. Giving either time changes the
    /// end default to 23:59:59.
    /// </summary>
    public class DashboardSummaryRequest : IRequest<Response<DashboardSummaryResponse>>
    {
        /// <summary>
        /// Prosedür: p_ToplamTutarlar / p_TahsilatToplamlariDetay — tarih (dd.MM.yyyy, d.M.yyyy, yyyy-MM-dd)
        /// </summary>
        public string StartDate { get; set; } = string.Empty;

        /// <summary>
        /// Prosedür: p_ToplamTutarlar / p_TahsilatToplamlariDetay — tarih (dd.MM.yyyy, d.M.yyyy, yyyy-MM-dd)
        /// </summary>
        public string EndDate { get; set; } = string.Empty;

        /// <summary>
        /// Başlangıç saati (opsiyonel). Örn: 08:00 veya 08:00:00. p_ToplamTutarlar / p_TahsilatToplamlariDetay
        /// </summary>
        public string? StartTime { get; set; }

        /// <summary>
        /// Bitiş saati (opsiyonel). Örn: 18:00 veya 18:00:00. p_ToplamTutarlar / p_TahsilatToplamlariDetay
        /// </summary>
        public string? EndTime { get; set; }
    }
}
