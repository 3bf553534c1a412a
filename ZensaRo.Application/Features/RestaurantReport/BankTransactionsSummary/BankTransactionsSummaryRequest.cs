/*
 * Carries the date range and optional time range for the bank transactions summary report, sent
 * through MediatR and answered with a Response of BankTransactionsSummaryResponse.
 */
using ZensaRo.Application.Models;
using MediatR;

namespace ZensaRo.Application.Features.RestaurantReport.BankTransactionsSummary
{
    /// <summary>
    /// Banka işlemleri özet raporu isteği
    /// </summary>
    public class BankTransactionsSummaryRequest : IRequest<Response<BankTransactionsSummaryResponse>>
    {
        /// <summary>
        /// Both times are nullable with no default, unlike the dates, which start as empty strings.
        /// </summary>
        public string? StartTime { get; set; }
        public string? EndTime { get; set; }
        /// <summary>
        /// Rapor tarihi formatı "2025-08-13" formatı ya da "13.08.2025" formatı gelir sistem iki türlüde parse edebilmeli aktif formatı "dd.MM.yyyy"
        /// </summary>
        public string StartDate { get; set; } = string.Empty;

        /// <summary>
        /// Rapor tarihi formatı "2025-08-13" formatı ya da "13.08.2025" formatı gelir sistem iki türlüde parse edebilmeli aktif formatı "dd.MM.yyyy"
        /// </summary>
        public string EndDate { get; set; } = string.Empty;

    }
}
