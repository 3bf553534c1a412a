/*
 * Builds the cash-movement report: the handler parses the date strings, optionally moves the range
 * endpoints to given times, then filters register movements and returns their sum and rows. The
 * validator checks that both dates are present and that any time given parses, while the response
 * classes carry the total and one row per movement.
 */
using MediatR;
using ZensaRo.Application.Models;
using ZensaRo.Persistence;
using System.Globalization;
using System.Linq;
using Microsoft.EntityFrameworkCore;
using FluentValidation;
using ZensaRo.Application.Features.QuickSalesReport.Common;

namespace ZensaRo.Application.Features.RestaurantReport.CashExpenseList;

public class CashExpenseListRequestHandler : IRequestHandler<CashExpenseListRequest, Response<CashExpenseListResponse>>
{
    private AppDbContext _db = null!;
    public CashExpenseListRequestHandler(AppDbContext db)
    {
        _db = db;
    }

    /// <summary>
    /// TryParseExact accepts any one of these patterns, so "10.01.2025" and "2025-01-10" both
    /// become 10 January 2025 at 00:00.
    /// </summary>
    private static readonly string[] DateFormats = new[]
    {
        "dd.MM.yyyy", "d.M.yyyy", "dd.MM.yy", "d.M.yy",
        "yyyy-MM-dd", "dd/MM/yyyy"
    };

    public async Task<Response<CashExpenseListResponse>> Handle(CashExpenseListRequest request, CancellationToken cancellationToken)
    {
        var s = request.StartDate?.Replace("z", ":")?.Trim() ?? "";
        var e = request.EndDate?.Replace("z", ":")?.Trim() ?? "";
        // Both dates must match a pattern; if either fails, the handler returns a failure before
        // any query runs.
        if (!DateTime.TryParseExact(s, DateFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out var startDate) ||
            !DateTime.TryParseExact(e, DateFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out var endDate))
        {
            return Response<CashExpenseListResponse>.Fail("Invalid date format. Example: 10.01.2025 or 2025-01-10");
        }

        // Optional time range (e.g. 08:00-23:00)
        if (!string.IsNullOrWhiteSpace(request.StartTime) && TimeSpan.TryParse(MovementQuery.BareHourAsTime(request.StartTime), CultureInfo.InvariantCulture, out var startTs))
            startDate = startDate.Date.Add(startTs);
        // Without a parseable end time, endDate moves to the last tick of the end day, so all of
        // that day's movements pass the filter.
        if (!string.IsNullOrWhiteSpace(request.EndTime) && TimeSpan.TryParse(MovementQuery.BareHourAsTime(request.EndTime), CultureInfo.InvariantCulture, out var endTs))
            endDate = endDate.Date.Add(endTs);
        else
            endDate = endDate.Date.AddDays(1).AddTicks(-1);

        // Silindi != true keeps rows where it is false or null; the char literal is compared as
        // its integer code.
        var qr = _db.KasaHareketleri.Where(c => c.Silindi != true && c.IslemTarihi >= startDate && c.IslemTarihi <= endDate && c.HareketTipi != (int?)'G');
        // The total runs as a separate query over the same filter, with a null Tutar counted as 0,
        // so an empty range gives 0.
        var total = await qr.SumAsync(c => c.Tutar ?? 0, cancellationToken);

        var data = await qr
       .Select(c => new CashExpenseListItemDto
       {
           CaseName = _db.Kasalar.Where(z => z.KasaID == c.KasaID).Select(z => z.KasaIsim).FirstOrDefault()!,
           MovementType = c.HareketTipi != null ? c.HareketTipi.ToString() : null,
           TransactionDate = c.IslemTarihi,
           DocumentNo = c.BelgeNo,
           Description = c.Aciklama,
           Amount = c.Tutar
       })
        .ToListAsync(cancellationToken);
        return Response<CashExpenseListResponse>.SuccessResult(new CashExpenseListResponse { Total = total, Data = data });
    }
}
public class CashExpenseListRequestValidator : AbstractValidator<CashExpenseListRequest>
{
    private static bool BeValidTime(string? time)
    {
        // Parses with the current culture, while the handler parses with the invariant culture.
        return !string.IsNullOrWhiteSpace(time) && TimeSpan.TryParse(time.Trim(), out _);
    }

    public CashExpenseListRequestValidator()
    {
        RuleFor(x => x.StartDate)
            .NotEmpty().WithMessage("StartDate is required.");

        RuleFor(x => x.EndDate)
            .NotEmpty().WithMessage("EndDate is required.");

        // Time rules run only when a value is given; the handler itself ignores a time that fails
        // to parse.
        When(x => !string.IsNullOrWhiteSpace(x.StartTime), () =>
        {
            RuleFor(x => x.StartTime!)
                .Must(BeValidTime)
                .WithMessage("Başlangıç saati geçerli olmalıdır (örn: 08:00 veya 08:00:00).");
        });

        When(x => !string.IsNullOrWhiteSpace(x.EndTime), () =>
        {
            RuleFor(x => x.EndTime!)
                .Must(BeValidTime)
                .WithMessage("Bitiş saati geçerli olmalıdır (örn: 23:59 veya 23:59:59).");
        });
    }
}
public class CashExpenseListResponse
{
    /// <summary>
    /// Always set from the non-null sum in the handler.
    /// </summary>
    public decimal? Total { get; set; }
    public List<CashExpenseListItemDto> Data { get; set; } = new List<CashExpenseListItemDto>();
}
public class CashExpenseListItemDto
{
    public string? CaseName { get; set; }
    public string? MovementType { get; set; }
    public DateTime? TransactionDate { get; set; }
    public string? DocumentNo { get; set; }
    public string? Description { get; set; }
    public decimal? Amount { get; set; }
}
