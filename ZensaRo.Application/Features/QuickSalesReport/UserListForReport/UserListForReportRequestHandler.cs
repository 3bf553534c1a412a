/*
 * Reads users without change tracking, optionally keeps only active ones, sorts them by user name
 * and projects id, user name and name. Any exception during the query becomes a failure response
 * carrying its message instead of being thrown.
 */
using Microsoft.EntityFrameworkCore;
using ZensaRo.Persistence;

namespace ZensaRo.Application.Features.QuickSalesReport.UserListForReport;

public class UserListForReportRequestHandler : IRequestHandler<UserListForReportRequest, Response<UserListForReportResponse>>
{
    private readonly FlapDbContext _context;

    public UserListForReportRequestHandler(FlapDbContext db) => _context = db;

    public async Task<Response<UserListForReportResponse>> Handle(UserListForReportRequest request, CancellationToken cancellationToken)
    {
        try
        {
            var query = _context.Kullanici.AsNoTracking();
            if (request.ActiveOnly)
                query = query.Where(k => k.Aktif == true);

            var list = await query
                .OrderBy(k => k.KullaniciAdi)
                .Select(k => new UserListForReportItemDto
                {
                    Id = k.ID,
                    KullaniciAdi = k.KullaniciAdi,
                    Adi = k.Adi
                })
                .ToListAsync(cancellationToken);

            return Response<UserListForReportResponse>.SuccessResult(new UserListForReportResponse { Data = list });
        }
        catch (Exception ex)
        {
            return Response<UserListForReportResponse>.Fail($"Kullanıcı listesi alınamadı: {ex.Message}");
        }
    }
}
