/*
 * A MediatR request for the day-end report, narrowed to a date range, optional times and selected
 * staff. Its handler answers with the shared DayEndReportResponse wrapped in Response. Three flags
 * choose which parts are produced. By default detail rows and cash and bank balances are included,
 * and cash receipts are not excluded.
 */
using ZensaRo.Application.Features.RestaurantReport.DayEndReport;
using ZensaRo.Application.Models;
using MediatR;
using System.Collections.Generic;

namespace ZensaRo.Application.Features.RestaurantReport.DayEndReportByUser
{
    public class DayEndReportByUserRequest : IRequest<Response<DayEndReportResponse>>
    {
        /// <summary>
        /// Dates are plain strings that default to empty, and this class does not parse them.
        /// </summary>
        public string StartDate { get; set; } = string.Empty;
        public string EndDate { get; set; } = string.Empty;
        /// <summary>
        /// UserNames and UserIds have no initializer, so an absent filter arrives as null rather
        /// than an empty list. Nothing here stops both from being sent together.
        /// </summary>
        public List<string> UserNames { get; set; }
        public List<int> UserIds { get; set; }
        /// <summary>Saat filtresi (belge saati veya KDV saat aralığı). Örn: "08:00".</summary>
        public string StartTime { get; set; }
        /// <summary>Saat filtresi (belge saati veya KDV saat aralığı). Örn: "23:59".</summary>
        public string EndTime { get; set; }

        /// <summary>
        /// true: Yazarkasa PR belgelerindeki kasa tahsilatı / ödeme satırlarını üretme (legacy 247 ile uyumlu).
        /// false: Bu belgeler üzerinden PR cash/bank satırlarını da üret.
        /// </summary>
        public bool ExcludeCashReceipts { get; set; }

        /// <summary>
        /// true: Kasa/banka toplamları ve detay satırları (dashboard).
        /// false: Gün sonu dokümanı için satırlar boş; yalnız KasaBalances, BankBalances, CreditSales.
        /// </summary>
        public bool IncludeDetailRows { get; set; } = true;

        /// <summary>
        /// true: KasaBalances / BankBalances (legacy 261 / 265).
        /// false: Gün sonu dokümanında bakiyeler gösterilmeyecekse atlanır.
        /// </summary>
        public bool IncludeCashAndBankBalances { get; set; } = true;
    }
}
