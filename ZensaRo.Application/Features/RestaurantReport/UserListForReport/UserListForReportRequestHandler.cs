/*
 * Reads users straight from FlapDbContext for report filters, without change tracking. It returns
 * each user's ID, user name and name, sorted by user name. The optional active filter is composed
 * into the query before sorting and projection, so the database runs it all as one query. Any
 * exception becomes a Fail response with its message.
 */
using ZensaRo.Application.Models;
using ZensaRo.Domain.Entities.Flap;
using ZensaRo.Persistence;
using MediatR;
using Microsoft.EntityFrameworkCore;

namespace ZensaRo.Application.Features.RestaurantReport.UserListForReport;

public class UserListForReportRequestHandler(FlapDbContext db)
        : IRequestHandler<UserListForReportRequest, Response<UserListForReportResponse>>
{
    private readonly FlapDbContext _db = db;

    public async Task<Response<UserListForReportResponse>> Handle(
        UserListForReportRequest request,
        CancellationToken cancellationToken)
    {
        try
        {
            // AsNoTracking + filtre (opsiyonel)
            var q = _db.Kullanici.AsNoTracking();

            if (request.ActiveOnly)
                q = q.Where(k => k.Aktif == true);

            // Sadece gerekli alanlar (projection)
            var list = await q
                .OrderBy(k => k.KullaniciAdi)
                .Select(k => new UserListForReportItemDto
                {
                    Id = k.ID,
                    KullaniciAdi = k.KullaniciAdi,
                    Adi = k.Adi
                })
                .ToListAsync(cancellationToken);

            return Response<UserListForReportResponse>.SuccessResult(new UserListForReportResponse
            {
                Data = list
            });
        }
        catch (Exception ex)
        {
            return Response<UserListForReportResponse>.Fail(new[] { $"Kullanıcı listesi alınamadı: {ex.Message}" });
        }
    }
}
