/*
 * Builds the per-user sales report. Handle parses both date strings, widens them into a date-time
 * range using the optional times, and then runs a single EF Core query. That query filters
 * stock-movement rows to the range, groups them by the recording user and sums their discounted
 * amounts. TryParseTime serves both time inputs.
 */
using ZensaRo.Domain.Entities;
using ZensaRo.Domain.Entities.Stock;
using ZensaRo.Persistence;
using FluentValidation;
using MediatR;
using Microsoft.EntityFrameworkCore;
using System;
using System.Configuration.Assemblies;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Numerics;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices.JavaScript;
using System.Runtime.Serialization.Formatters;
using System.Runtime.Versioning;
using System.Threading;
using System.Threading.Tasks;
using AutoMapper.Configuration;
using static System.Net.Mime.MediaTypeNames;
using ZensaRo.Application.Models;

namespace ZensaRo.Application.Features.QuickSalesReport.SalesByUser
{
    public class SalesByUserRequestHandler : IRequestHandler<SalesByUserRequest, Response<SalesByUserResponse>>
    {
        private readonly AppDbContext _context;

        public SalesByUserRequestHandler(AppDbContext db)
        {
            _context = db;
        }


        /// <summary>
        /// TryParseExact tries these formats in order under the invariant culture, so "dd.MM.yyyy"
        /// input is always read day-first, whatever the server locale.
        /// </summary>
        static readonly string[] DateFormats = new[] { "dd.MM.yyyy", "d.M.yyyy", "dd.MM.yy", "d.M.yy", "yyyy-MM-dd", "dd/MM/yyyy" };
        static readonly string[] TimeFormats = new[] { "HH:mm:ss", "HH:mm", "H:mm:ss", "H:mm", "HH", "%H" };

        public async Task<Response<SalesByUserResponse>> Handle(SalesByUserRequest request, CancellationToken cancellationToken)
        {
            // Every lowercase "z" becomes a colon before parsing. A null date becomes an empty
            // string, which fails parsing and returns the format error.
            var startDateStr = (request.StartDate?.Replace("z", ":")?.Trim() ?? "").Trim();
            var endDateStr = (request.EndDate?.Replace("z", ":")?.Trim() ?? "").Trim();

            if (!DateTime.TryParseExact(startDateStr, DateFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out var start)
                || !DateTime.TryParseExact(endDateStr, DateFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out var end))
                return Response<SalesByUserResponse>.Fail("Invalid date format. Use dd.MM.yyyy (e.g. 01.01.2026).");

            start = start.Date;
            end = end.Date;

            // A StartTime that will not parse is ignored, and the start stays at midnight; "8:30"
            // instead moves the start to 08:30 on that day.
            if (!string.IsNullOrWhiteSpace(request.StartTime) && TryParseTime(request.StartTime.Trim(), out var startTs))
                start = start.Add(startTs);
            // With no usable EndTime, 23:59:59 is added so the whole end day is covered. A parsed
            // value is added to midnight instead, so "18:00" ends the range at 18:00.
            if (!string.IsNullOrWhiteSpace(request.EndTime) && TryParseTime(request.EndTime.Trim(), out var endTs))
                end = end.Add(endTs);
            else
                end = end.Add(new TimeSpan(23, 59, 59));

            // Rows are kept when Silindi is not true (EF Core null semantics keep both false and
            // null), GC is "C", Tip is "SF", Iskonto1 is null or not 100, and KayitTarihi lies
            // strictly between start and end. A null IndirimliTutar counts as 0. Results are
            // ordered by user name descending, not by amount.
            var query = _context.StokHareketleri
                .Where(c => c.Silindi != true && c.GC == "C" && c.Tip == "SF" && (c.Iskonto1 == null || c.Iskonto1 != (100 * 1)) && c.KayitTarihi != null && c.KayitTarihi > start && c.KayitTarihi < end)
                .GroupBy(c => c.KayitYapanKullanici)
                .Select(g => new SalesByUserItemDto
                {
                    RecordedByUser = g.Key,
                    Amount = g.Sum(t => t.IndirimliTutar ?? 0)
                })
                .OrderByDescending(c => c.RecordedByUser);

            // The query runs only here, as translated SQL. When no rows match, the result is an
            // empty list, which still counts as success.
            var query2 = await query.ToListAsync(cancellationToken);

            return Response<SalesByUserResponse>.SuccessResult(new SalesByUserResponse { Data = query2 });

        }

        /// <summary>
        /// TimeSpan.TryParse is tried first for text with a colon and handles inputs like "8:30".
        /// Otherwise, or if it fails, TimeFormats are tried (a bare "8" is 08:00), and then only
        /// the time of day is kept.
        /// </summary>
        private static bool TryParseTime(string time, out TimeSpan ts)
        {
            if (time.Contains(':') && TimeSpan.TryParse(time, CultureInfo.InvariantCulture, out ts))
                return true;
            if (DateTime.TryParseExact(time, TimeFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out var dt))
            {
                ts = dt.TimeOfDay;
                return true;
            }
            ts = default;
            return false;
        }
    }

}
