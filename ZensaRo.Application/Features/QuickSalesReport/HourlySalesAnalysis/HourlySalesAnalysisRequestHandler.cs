/*
 * Answers the hourly sales request. It parses the day text and selects non-deleted invoices of
 * type H and kind SF that were registered on that day. It then sums their grand totals per
 * registration hour and orders the rows by hour. A date that cannot be parsed returns a failed
 * Response instead of throwing.
 */
using ZensaRo.Application.Models;
using ZensaRo.Domain.Entities.Invoice;
using ZensaRo.Persistence;
using MediatR;
using Microsoft.EntityFrameworkCore;

namespace ZensaRo.Application.Features.QuickSalesReport.HourlySalesAnalysis
{
    public class HourlySalesAnalysisRequestHandler : IRequestHandler<HourlySalesAnalysisRequest, Response<HourlySalesAnalysisResponse>>
    {
        private readonly AppDbContext _db;
        /// <summary>
        /// Tried under the invariant culture: 15.10.2025, 5.1.25 and 2025-10-15 all parse, while
        /// 15-10-2025 fails.
        /// </summary>
        private static readonly string[] DateFormats = { "dd.MM.yyyy", "d.M.yyyy", "dd.MM.yy", "d.M.yy", "yyyy-MM-dd", "dd/MM/yyyy" };

        public HourlySalesAnalysisRequestHandler(AppDbContext db) => _db = db;

        public async Task<Response<HourlySalesAnalysisResponse>> Handle(HourlySalesAnalysisRequest request, CancellationToken cancellationToken)
        {
            var dateStr = (request.Date?.Replace("z", ":")?.Trim() ?? "").Trim();
            if (!DateTime.TryParseExact(dateStr, DateFormats, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out var parsedDate))
                return Response<HourlySalesAnalysisResponse>.Fail("Invalid date format. Use dd.MM.yyyy (e.g. 01.01.2026).");
            var date = parsedDate.Date;
            var start = new DateTime(date.Year, date.Month, date.Day, 0, 0, 0);
            var end = new DateTime(date.Year, date.Month, date.Day, 23, 59, 59);

            var rows = await _db.Fatura
                .Where(f => (f.Silindi == 0 || f.Silindi == null) && f.FaturaTipi == "H" && f.FaturaTuru == "SF"
                    && f.KayitTarihi != null && f.KayitTarihi >= start && f.KayitTarihi <= end)
                .GroupBy(f => f.KayitTarihi!.Value.Hour)
                .Select(g => new HourlySalesAnalysisItemDto
                {
                    Hour = g.Key,
                    Total = g.Sum(c => c.GenelToplam ?? 0)
                })
                .OrderBy(x => x.Hour)
                .ToListAsync(cancellationToken);

            return Response<HourlySalesAnalysisResponse>.SuccessResult(new HourlySalesAnalysisResponse { Data = rows });
        }
    }
}
