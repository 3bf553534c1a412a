/*
 * Shared by the income and expense reports: the date and time formats of IncomeGeneralTotal (here
 * the end time, when given, bounds the range), a validator for the four range fields, and the cash
 * register (KasaHareketleri) and bank (BankaHareketleri) movement rows with their total.
 */
using System.Globalization;
using Microsoft.EntityFrameworkCore;
using ZensaRo.Persistence;

namespace ZensaRo.Application.Features.QuickSalesReport.Common;

public interface IDateTimeRangeRequest
{
    string StartDate { get; }
    string EndDate { get; }
    string? StartTime { get; }
    string? EndTime { get; }
}

public class DateTimeRangeValidator<T> : AbstractValidator<T> where T : IDateTimeRangeRequest
{
    public DateTimeRangeValidator()
    {
        RuleFor(x => x.StartDate).NotEmpty().WithMessage("StartDate is required (e.g. 01.01.2026).");
        RuleFor(x => x.EndDate).NotEmpty().WithMessage("EndDate is required (e.g. 01.01.2026).");
        When(x => !string.IsNullOrWhiteSpace(x.StartTime), () =>
            RuleFor(x => x.StartTime).Must(t => MovementQuery.TryParseTime(t!.Trim(), out _)).WithMessage("Start time must be valid (e.g. 00:00:00)."));
        When(x => !string.IsNullOrWhiteSpace(x.EndTime), () =>
            RuleFor(x => x.EndTime).Must(t => MovementQuery.TryParseTime(t!.Trim(), out _)).WithMessage("End time must be valid (e.g. 23:59:59)."));
    }
}

public class MovementTotalResponse
{
    public decimal Total { get; set; }
    public List<IncomeDetailItemDto> Items { get; set; } = new();
}

public static class MovementQuery
{
    private static readonly string[] DateFormats = { "dd.MM.yyyy", "d.M.yyyy", "dd.MM.yy", "d.M.yy", "yyyy-MM-dd", "dd/MM/yyyy" };
    private static readonly string[] TimeFormats = { "HH:mm:ss", "HH:mm", "H:mm:ss", "H:mm", "HH", "%H" };
    public const string InvalidDate = "Invalid date format. Use dd.MM.yyyy (e.g. 01.01.2026).";

    /// <summary>
    /// Start is the start date plus the optional start time; end is the end date plus the end time,
    /// or, when no end time is given, the last moment of the end date that SQL datetime can hold
    /// (23:59:59.997), so a datetime parameter does not round it up to the next midnight.
    /// </summary>
    public static bool TryParseRange(IDateTimeRangeRequest r, out DateTime start, out DateTime end)
    {
        end = default;
        if (!DateTime.TryParseExact((r.StartDate ?? "").Replace("z", ":").Trim(), DateFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out start)
            || !DateTime.TryParseExact((r.EndDate ?? "").Replace("z", ":").Trim(), DateFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out end))
            return false;
        if (!string.IsNullOrWhiteSpace(r.StartTime) && TryParseTime(r.StartTime.Trim(), out var st))
            start = start.Date.Add(st);
        end = !string.IsNullOrWhiteSpace(r.EndTime) && TryParseTime(r.EndTime.Trim(), out var et)
            ? end.Date.Add(et)
            : end.Date.AddDays(1).AddMilliseconds(-3);
        return true;
    }

    /// <summary>Runs the query over the parsed range, or fails before any database call when a date does not parse.</summary>
    public static async Task<Response<T>> RunAsync<T>(IDateTimeRangeRequest r, Func<DateTime, DateTime, Task<MovementTotalResponse>> query, Func<MovementTotalResponse, T> result)
    {
        if (!TryParseRange(r, out var start, out var end))
            return Response<T>.Fail(InvalidDate);
        return Response<T>.SuccessResult(result(await query(start, end)));
    }

    /// <summary>A bare hour such as "8" becomes "8:00", which TimeSpan.TryParse reads as 8 hours, not 8 days.</summary>
    public static string BareHourAsTime(string time) =>
        int.TryParse(time.Trim(), NumberStyles.None, CultureInfo.InvariantCulture, out _) ? time.Trim() + ":00" : time.Trim();

    public static bool TryParseTime(string time, out TimeSpan ts)
    {
        if (time.Contains(':') && TimeSpan.TryParse(time, CultureInfo.InvariantCulture, out ts)) return true;
        if (DateTime.TryParseExact(time, TimeFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out var dt)) { ts = dt.TimeOfDay; return true; }
        ts = default;
        return false;
    }

    /// <summary>Cash register movements of one type ('G' in, 'C' out) with the register names.</summary>
    public static async Task<MovementTotalResponse> CashAsync(AppDbContext db, char hareketTipi, DateTime start, DateTime end, CancellationToken ct)
    {
        var rows = await db.KasaHareketleri
            .Where(k => k.Silindi != true && k.HareketTipi == hareketTipi && k.IslemTarihi != null && k.IslemTarihi >= start && k.IslemTarihi <= end)
            .OrderBy(k => k.IslemTarihi)
            .Select(k => new IncomeDetailItemDto
            {
                CashRegisterName = db.Kasalar.Where(z => z.KasaID == k.KasaID).Select(z => z.KasaIsim).FirstOrDefault(),
                MovementType = k.HareketTipi != null ? k.HareketTipi.ToString() : null,
                TransactionDate = k.IslemTarihi,
                DocumentNo = k.BelgeNo,
                Description = k.Aciklama,
                Amount = k.Tutar
            })
            .ToListAsync(ct);
        return new MovementTotalResponse { Total = rows.Sum(i => i.Amount ?? 0), Items = rows };
    }

    /// <summary>Bank movements of one direction (GC 'G' or 'C'), only POS rows (pos true) or only the others (pos false).</summary>
    public static async Task<MovementTotalResponse> BankAsync(AppDbContext db, string gc, bool pos, DateTime start, DateTime end, CancellationToken ct)
    {
        var q = db.BankaHareketleri.Where(b => b.Silindi != true && b.GC == gc && b.IslemTarihi != null && b.IslemTarihi >= start && b.IslemTarihi <= end);
        q = pos ? q.Where(b => b.IslemTipi == "Pos") : q.Where(b => b.IslemTipi != "Pos");
        var rows = await q.OrderBy(b => b.IslemTarihi)
            .Select(b => new IncomeDetailItemDto
            {
                MovementType = b.IslemTipi,
                TransactionDate = b.IslemTarihi,
                DocumentNo = b.BelgeNo,
                Description = b.Aciklama,
                Amount = b.Tutar
            })
            .ToListAsync(ct);
        return new MovementTotalResponse { Total = rows.Sum(i => i.Amount ?? 0), Items = rows };
    }
}
