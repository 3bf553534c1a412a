/*
 * Handles ChangeAdminPasswordRequest by loading the user whose KullaniciAdi is "admin" from
 * FlapDbContext, setting its Parola to the request's NewPassword and saving. A missing admin row
 * throws UserNotFoundException and no response is built; otherwise the response reports Updated =
 * true.
 */
using ZensaRo.Application.Exceptions;
using ZensaRo.Persistence;
using MediatR;
using Microsoft.EntityFrameworkCore;

namespace ZensaRo.Application.Features.Admin.ChangeAdminPassword
{
    public class ChangeAdminPasswordRequestHandler : IRequestHandler<ChangeAdminPasswordRequest, Application.Models.Response<ChangeAdminPasswordResponse>>
    {
        private readonly FlapDbContext _dbContext;
        public ChangeAdminPasswordRequestHandler(FlapDbContext dbContext)
        {
            _dbContext = dbContext;
        }

        public async Task<Application.Models.Response<ChangeAdminPasswordResponse>> Handle(ChangeAdminPasswordRequest request, CancellationToken cancellationToken)
        {
            const string adminKullaniciAdi = "admin";
            // FirstOrDefaultAsync gives null rather than throwing when no row matches, and the
            // check below turns that into UserNotFoundException.
            var admin = await _dbContext.Kullanici
                .FirstOrDefaultAsync(k => k.KullaniciAdi == adminKullaniciAdi, cancellationToken);

            if (admin == null)
            {
                throw new UserNotFoundException("admin kullanıcısı bulunamadı.");
            }

            // The entity is tracked by the context, so the SaveChangesAsync call that follows
            // writes this change.
            admin.Parola = request.NewPassword;
            await _dbContext.SaveChangesAsync(cancellationToken);

            return new Application.Models.Response<ChangeAdminPasswordResponse>(new ChangeAdminPasswordResponse
            {
                Updated = true
            });
        }
    }
}
