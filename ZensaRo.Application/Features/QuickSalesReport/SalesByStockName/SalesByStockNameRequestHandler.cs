/*
 * Builds a sales report from stock movement rows within a requested time window. Handle parses the
 * dates with DateFormats and the optional times with TryParseTime, then runs one Entity Framework
 * query that filters the rows, looks up each row's stock code and menu group, and orders them
 * newest first. A bad date fails the response before any database access.
 */
using ZensaRo.Application.Models;
using ZensaRo.Domain.Entities.General;
using ZensaRo.Domain.Entities.Restaurant;
using ZensaRo.Persistence;
using MediatR;
using Microsoft.EntityFrameworkCore;
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace ZensaRo.Application.Features.QuickSalesReport.SalesByStockName
{
    public class SalesByStockNameRequestHandler : IRequestHandler<SalesByStockNameRequest, Response<SalesByStockNameResponse>>
    {
        private readonly AppDbContext _context;
        public SalesByStockNameRequestHandler(AppDbContext db)
        {
            _context = db;
        }
        public async Task<Response<SalesByStockNameResponse>> Handle(SalesByStockNameRequest request, CancellationToken cancellationToken)
        {
            // A null date becomes an empty string, which fails to parse below. Every lowercase z
            // is turned into a colon before parsing.
            var start = (request.StartDate?.Replace("z", ":")?.Trim() ?? "").Trim();
            var end = (request.EndDate?.Replace("z", ":")?.Trim() ?? "").Trim();

            // Both dates must exactly match one of DateFormats, or the request fails without
            // querying.
            if (!DateTime.TryParseExact(start, DateFormats, System.Globalization.CultureInfo.InvariantCulture,
                    System.Globalization.DateTimeStyles.None, out var startDate) ||
                !DateTime.TryParseExact(end, DateFormats, System.Globalization.CultureInfo.InvariantCulture,
                    System.Globalization.DateTimeStyles.None, out var endDate))
                return Response<SalesByStockNameResponse>.Fail("Invalid date format. Use dd.MM.yyyy (e.g. 01.01.2026).");

            // Any time part is dropped, so only the separate time fields set the clock.
            startDate = startDate.Date;
            endDate = endDate.Date;

            // A blank or unparsable start time is ignored, which leaves midnight. For example,
            // 01.01.2026 with 14:30 starts at 01.01.2026 14:30:00.
            if (!string.IsNullOrWhiteSpace(request.StartTime) && TryParseTime(request.StartTime.Trim(), out var startTs))
                startDate = startDate.Add(startTs);
            // Without a usable end time, the end becomes 23:59:59 of that day. So 01.01.2026 to
            // 01.01.2026 covers 00:00:00 to 23:59:59.
            if (!string.IsNullOrWhiteSpace(request.EndTime) && TryParseTime(request.EndTime.Trim(), out var endTs))
                endDate = endDate.Add(endTs);
            else
                endDate = endDate.Add(new TimeSpan(23, 59, 59));

            // The start bound is inclusive and the end bound exclusive, so a row recorded exactly at
            // the end instant is not returned. Rows whose Silindi is null count as not deleted, and
            // only an Iskonto1 of exactly 100 is dropped. Stock code and menu group come from lookups
            // inside the projection, and each is null when no matching row is found.
            var data = await _context.StokHareketleri
                    .Where(c =>
                        c.Silindi != true &&
                        c.GC == "C" &&
                        c.Tip == "SF" &&
                        (
                            c.Iskonto1 == null ||
                            (c.Iskonto1 != null && c.Iskonto1 != Convert.ToDecimal(100))
                        )
                        &&
                        c.KayitTarihi != null &&
                        c.KayitTarihi >= startDate &&
                        c.KayitTarihi < endDate
                    )
                    .Select(c => new SalesByStockNameItemDto
                    {
                        StockCode = _context.Stoklar
                            .Where(z => z.StokID == c.StokID)
                            .Select(z => z.StokKod)
                            .FirstOrDefault(),

                        StockName = c.StokIsim,

                        MenuGroup = _context.GrupKodlari
                            .Where(g => g.GrupKodID ==
                                _context.RestaurantUrunListesi
                                    .Where(l => l.UrunID == c.StokID)
                                    .Select(l => l.KategoriID)
                                    .FirstOrDefault()
                            )
                            .Select(g => g.GrupKod)
                            .FirstOrDefault(),

                        Quantity = c.Miktar,
                        Price = c.Fiyat,
                        Discount = c.IndirimTutari,
                        Amount = c.KdvliIndirimliTutar,
                        RecordedByUser = c.KayitYapanKullanici,
                        RecordDate = c.KayitTarihi
                    })
                    .OrderByDescending(c => c.RecordDate)
                    .ToListAsync(cancellationToken);

            // A start later than the end gives an empty list, which is still returned as a
            // success.
            return Response<SalesByStockNameResponse>.SuccessResult(new SalesByStockNameResponse() { Data = data });
        }
        /// <summary>
        /// Tries TimeSpan parsing first, then the exact TimeFormats, keeping only the time of day.
        /// When both fail, ts is zero.
        /// </summary>
        private static bool TryParseTime(string time, out TimeSpan ts)
        {
            if (TimeSpan.TryParse(time, System.Globalization.CultureInfo.InvariantCulture, out ts) &&
                ts >= TimeSpan.Zero && ts < TimeSpan.FromDays(1))
                return true;
            if (DateTime.TryParseExact(time, TimeFormats, System.Globalization.CultureInfo.InvariantCulture,
                System.Globalization.DateTimeStyles.None, out var dt)) { ts = dt.TimeOfDay; return true; }
            ts = TimeSpan.Zero;
            return false;
        }

        /// <summary>
        /// Every date form except yyyy-MM-dd puts the day before the month.
        /// </summary>
        private static readonly string[] DateFormats = new[] { "dd.MM.yyyy", "d.M.yyyy", "dd.MM.yy", "d.M.yy", "yyyy-MM-dd", "dd/MM/yyyy" };
        private static readonly string[] TimeFormats = new[] { "HH:mm:ss", "HH:mm", "H:mm:ss", "H:mm", "HH", "%H" };
    }
}
