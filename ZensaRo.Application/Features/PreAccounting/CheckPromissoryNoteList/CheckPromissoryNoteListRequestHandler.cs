/*
 * Lists non-deleted cheques and promissory notes whose record date falls in the requested range,
 * mapping each one to a display row in a single query. Both dates are cut to midnight, then
 * ParseTime adds any time supplied, filling a missing end second with 59 so an end such as 18:30
 * covers the whole minute.
 */
using ZensaRo.Application.Features.PreAccounting.CheckPromissoryNoteList;
using ZensaRo.Application.Models;
using ZensaRo.Persistence;
using MediatR;
using Microsoft.EntityFrameworkCore;

namespace ZensaRo.Application.Features.PreAccounting.CheckPromissoryNoteList;

public class CheckPromissoryNoteListRequestHandler : IRequestHandler<CheckPromissoryNoteListRequest, Response<CheckPromissoryNoteListResponse>>
{
    AppDbContext dbContext;

    public CheckPromissoryNoteListRequestHandler(AppDbContext db)
    {
        dbContext = db;
    }

    public async Task<Response<CheckPromissoryNoteListResponse>> Handle(CheckPromissoryNoteListRequest request, CancellationToken cancellationToken)
    {
        // DateTime.TryParse reads the dates with the current culture, and text it cannot read gives
        // a Fail response before any query runs.
        if (!DateTime.TryParse(request.StartDate, out var startDate) || !DateTime.TryParse(request.EndDate, out var endDate))
            return Response<CheckPromissoryNoteListResponse>.Fail("Invalid date format.");
        var startDateTime = startDate.Date;
        var endDateTime = endDate.Date;

        if (!string.IsNullOrWhiteSpace(request.StartTime))
        {
            var timeSpan = ParseTime(request.StartTime, isEnd: false);
            startDateTime = startDateTime.Add(timeSpan);
        }
        if (!string.IsNullOrWhiteSpace(request.EndTime))
        {
            var timeSpan = ParseTime(request.EndTime, isEnd: true);
            endDateTime = endDateTime.Add(timeSpan);
        }

        var data = await dbContext.Cekler
            .Where(c => c.Silindi != true &&
                   c.KayitTarihi >= startDateTime && c.KayitTarihi <= endDateTime)
            .Select(c => new CheckPromissoryNoteListItemDto
            {
                TransactionType = (c.HareketTipi == 'G' || c.HareketTipi == 71) ? "Tahsil Edilen" : "Ödenen",
                BordroNo = c.BordroNo,
                RecordDate = c.KayitTarihi,
                CustomerName = c.CariIsmi ?? c.KasadakiYeri,
                DocumentStatus = (c.EvrakTipi == 'K') ? "Çek" : "Senet",
                Amount = c.Tutar,
                Debtor = c.BordroNo,
                DueDate = c.Vade,
                PaymentDate = null,
                Endorser = c.CekSenetDurumu
            })
            .ToListAsync(cancellationToken);

        return Response<CheckPromissoryNoteListResponse>.SuccessResult(new CheckPromissoryNoteListResponse { Data = data });
    }

    private static TimeSpan ParseTime(string timeStr, bool isEnd)
    {
        // A letter z counts as a colon, empty pieces are dropped and each part is clamped, so
        // "25z70" gives 23:59 with 59 seconds at the end or 0 at the start; non-numeric parts
        // become 0.
        var parts = timeStr.Replace("z", ":").Split(':', StringSplitOptions.RemoveEmptyEntries);
        int hh = parts.Length > 0 && int.TryParse(parts[0], out var h) ? Math.Clamp(h, 0, 23) : 0;
        int mm = parts.Length > 1 && int.TryParse(parts[1], out var m) ? Math.Clamp(m, 0, 59) : 0;
        int ss = parts.Length > 2 && int.TryParse(parts[2], out var s) ? Math.Clamp(s, 0, 59) : (isEnd ? 59 : 0);
        return new TimeSpan(hh, mm, ss);
    }
}
