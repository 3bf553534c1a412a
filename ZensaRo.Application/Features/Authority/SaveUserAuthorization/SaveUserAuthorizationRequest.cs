/*
 * Saves a user's permissions for one company and branch as an upsert. The handler loads the
 * existing Yetkilendirme rows for that user, company and branch and indexes them by module name.
 * For each entry in Permissions, it updates the flag on a matching row or adds a new row. All
 * changes are written in a single SaveChangesAsync call. Modules that are not in the request keep
 * their stored rows. The validator requires a company, a non-null permission map and a user other
 * than "admin".
 */
using ZensaRo.Application.Exceptions;
using ZensaRo.Application.Models;
using ZensaRo.Domain.Entities.Flap;
using ZensaRo.Persistence;
using FluentValidation;
using MediatR;
using Microsoft.EntityFrameworkCore;

namespace ZensaRo.Application.Features.Authority.SaveUserAuthorization
{
    public record SaveUserAuthorizationRequest(
        string User,
        string Company,
        string Branch,
        Dictionary<string, bool> Permissions
    ) : IRequest<Response<SaveUserAuthorizationResponse>>;

    public class SaveUserAuthorizationRequestHandler : IRequestHandler<SaveUserAuthorizationRequest, Response<SaveUserAuthorizationResponse>>
    {
        private readonly FlapDbContext dbContext;

        public SaveUserAuthorizationRequestHandler(FlapDbContext dbContext)
        {
            this.dbContext = dbContext;
        }

        public async Task<Response<SaveUserAuthorizationResponse>> Handle(SaveUserAuthorizationRequest request, CancellationToken cancellationToken)
        {
            // Mevcut yetkileri sözlüğe al (Modul -> Entity)
            var existingList = await dbContext.Yetkilendirme
                .Where(y => y.Kullanici == request.User
                         && y.Sirket == request.Company
                         && y.SubeKodu == request.Branch)
                .ToListAsync(cancellationToken);

            // Keys ignore case, so a request key "Satis" updates a stored "SATIS" row instead of
            // adding a new one; two stored rows whose module names differ only in case make
            // ToDictionary throw.
            var existingDict = existingList.ToDictionary(y => y.Modul, y => y, StringComparer.OrdinalIgnoreCase);

            // Request ile eşleştir: varsa güncelle, yoksa ekle
            foreach (var (modul, hasPermission) in request.Permissions)
            {
                if (existingDict.TryGetValue(modul, out var entity))
                {
                    // Only the Yetki flag changes; Aciklama and the other columns of an existing
                    // row keep their values.
                    entity.Yetki = hasPermission;
                }
                else
                {
                    // New rows get an empty Aciklama.
                    dbContext.Yetkilendirme.Add(new ZensaRo.Domain.Entities.Flap.Yetkilendirme
                    {
                        Kullanici = request.User,
                        Sirket = request.Company,
                        SubeKodu = request.Branch,
                        Modul = modul,
                        Yetki = hasPermission,
                        Aciklama = string.Empty
                    });
                }
            }


            // EF Core's change tracking does not count a flag set to its current value, so this
            // can be lower than the number of entries in the request.
            var saved = await dbContext.SaveChangesAsync(cancellationToken);

            return new Response<SaveUserAuthorizationResponse>(new SaveUserAuthorizationResponse
            {
                Saved = saved
            });
        }
    }

    /// <summary>
    /// Branch has no rule, so an empty branch code is accepted.
    /// </summary>
    public class SaveUserAuthorizationRequestValidator : AbstractValidator<SaveUserAuthorizationRequest>
    {
        public SaveUserAuthorizationRequestValidator()
        {
            // Blocks changes to the user whose name equals "admin".
            RuleFor(r => r.User)
                .NotEmpty()
                .WithMessage("Kullanıcı seçilmelidir.")
                .NotEqual("admin")
                .WithMessage("'admin' kullanıcısının yetkileri değiştirilemez.");

            RuleFor(r => r.Company)
                .NotEmpty()
                .WithMessage("Şirket seçilmelidir.");

            // An empty map passes; the handler then changes nothing and reports 0 saved.
            RuleFor(r => r.Permissions)
                .NotNull()
                .WithMessage("Yetki listesi boş olamaz.");
        }
    }
}
