/*
 * Copies Yetkilendirme rows from one user to another within one company and branch. It loads both
 * users' rows for that Sirket and SubeKodu and indexes the target's rows by Modul, ignoring case.
 * For each source row it either overwrites the matching target row's Yetki or adds a new row with
 * an empty Aciklama. One SaveChangesAsync call writes all the changes.
 */
using ZensaRo.Persistence;
using MediatR;
using Microsoft.EntityFrameworkCore;

namespace ZensaRo.Application.Features.Authority.CopyUserAuthorization
{
    public class CopyUserAuthorizationRequestHandler : IRequestHandler<CopyUserAuthorizationRequest, Application.Models.Response<CopyUserAuthorizationResponse>>
    {
        private readonly FlapDbContext _dbContext;
        public CopyUserAuthorizationRequestHandler(FlapDbContext dbContext)
        {
            _dbContext = dbContext;
        }

        public async Task<Application.Models.Response<CopyUserAuthorizationResponse>> Handle(CopyUserAuthorizationRequest request, CancellationToken cancellationToken)
        {
            var sourceRows = await _dbContext.Yetkilendirme
                .Where(y => y.Kullanici == request.SourceUser && y.Sirket == request.Company && y.SubeKodu == request.Branch)
                .ToListAsync(cancellationToken);

            var targetExisting = await _dbContext.Yetkilendirme
                .Where(y => y.Kullanici == request.TargetUser && y.Sirket == request.Company && y.SubeKodu == request.Branch)
                .ToListAsync(cancellationToken);

            // ToDictionary throws ArgumentException if two of the target's rows have Modul values
            // that are equal or differ only by case.
            var targetByModul = targetExisting.ToDictionary(y => y.Modul, y => y, StringComparer.OrdinalIgnoreCase);

            // Target rows with no matching source module stay as they are, so the copy merges into
            // the target's rows.
            foreach (var row in sourceRows)
            {
                if (targetByModul.TryGetValue(row.Modul, out var existing))
                {
                    existing.Yetki = row.Yetki;
                }
                else
                {
                    _dbContext.Yetkilendirme.Add(new ZensaRo.Domain.Entities.Flap.Yetkilendirme
                    {
                        Kullanici = request.TargetUser,
                        Sirket = request.Company,
                        SubeKodu = request.Branch,
                        Modul = row.Modul,
                        Yetki = row.Yetki,
                        Aciklama = string.Empty
                    });
                }
            }

            await _dbContext.SaveChangesAsync(cancellationToken);

            // Copied counts all source rows, both updated and inserted, and is 0 when the source
            // has no rows here.
            return new Application.Models.Response<CopyUserAuthorizationResponse>(new CopyUserAuthorizationResponse
            {
                Copied = sourceRows.Count
            });
        }
    }
}
