/*
 * Carries the table-type report's range as raw strings so the handler can try several date formats
 * itself; the empty defaults fail that parsing.
 */
using ZensaRo.Application.Models;
using MediatR;

namespace ZensaRo.Application.Features.RestaurantReport.SalesByTableType
{
    /// <summary>
    /// Leaving both times blank makes the handler use 00:00:00 on the start date through 23:59:59
    /// on the end date; a single blank time takes that same default for its own side only.
    /// </summary>
    public class SalesByTableTypeRequest : IRequest<Response<SalesByTableTypeResponse>>
    {
        /// <summary>
        /// Tarih aralığı. Desteklenen formatlar: 10.01.2025, 10.1.2025, 2025-01-10, 10/01/2025
        /// </summary>
        public string StartDate { get; set; } = string.Empty;

        /// <summary>
        /// Tarih aralığı. Desteklenen formatlar: 10.01.2025, 10.1.2025, 2025-01-10, 10/01/2025
        /// </summary>
        public string EndDate { get; set; } = string.Empty;

        /// <summary>
        /// Opsiyonel saat filtresi (örn: 08:00 veya 08:00:00). Boş bırakırsan sadece tarih aralığı kullanılır.
        /// </summary>
        public string? StartTime { get; set; }

        /// <summary>
        /// Opsiyonel saat filtresi (örn: 23:59 veya 23:59:59). Boş bırakırsan sadece tarih aralığı kullanılır.
        /// </summary>
        public string? EndTime { get; set; }
    }
}
