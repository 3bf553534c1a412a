/*
 * First part of the cash summary handler: the two database contexts, the date and time formats
 * and TryParseTime, which reads a time-of-day string using invariant formats. Handle is in
 * CashRegisterSummaryRequestHandler.Handle.cs.
 */
using ZensaRo.Application.Models;
using ZensaRo.Domain.Entities.Case;
using ZensaRo.Persistence; // AppDbContext & FlapDbContext
using MediatR;
using Microsoft.EntityFrameworkCore;
using System.Globalization;

namespace ZensaRo.Application.Features.QuickSalesReport.CashRegisterSummary
{
    public partial class CashRegisterSummaryRequestHandler
        : IRequestHandler<CashRegisterSummaryRequest,
                          Response<CashRegisterSummaryResponse>>
    {
        private readonly AppDbContext _db;
        private readonly FlapDbContext _dbFlap;
        public CashRegisterSummaryRequestHandler(AppDbContext db,
                                                 FlapDbContext flapDb)
        {
            _db = db;
            _dbFlap = flapDb;
        }

        private static readonly string[] DateFormats = { "dd.MM.yyyy", "d.M.yyyy", "dd.MM.yy", "d.M.yy", "yyyy-MM-dd", "dd/MM/yyyy" };
        private static readonly string[] TimeFormats = { "HH:mm:ss", "HH:mm", "H:mm:ss", "H:mm", "HH", "%H" };

        /// <summary>
        /// Tries TimeSpan parsing first when the text has a colon. Otherwise, or if that fails, it
        /// matches the string exactly against TimeFormats (a bare "14" is 14:00) and keeps only the
        /// time of day. On failure it returns false.
        /// </summary>
        private static bool TryParseTime(string time, out TimeSpan ts)
        {
            // TimeSpan biçimleri
            if (time.Contains(':') && TimeSpan.TryParse(time, CultureInfo.InvariantCulture, out ts))
                return true;

            // Saat biçimleri (HH:mm)
            if (DateTime.TryParseExact(
                    time, TimeFormats,
                    CultureInfo.InvariantCulture,
                    DateTimeStyles.None, out var dt))
            {
                ts = dt.TimeOfDay;
                return true;
            }
            ts = default;
            return false;
        }
    }
}
