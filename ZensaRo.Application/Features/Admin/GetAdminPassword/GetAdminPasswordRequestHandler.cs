/*
 * Looks up the user named "admin" in FlapDbContext and returns its Parola in the response, without
 * changing any data.
 */
using ZensaRo.Persistence;
using MediatR;
using Microsoft.EntityFrameworkCore;

namespace ZensaRo.Application.Features.Admin.GetAdminPassword
{
    public class GetAdminPasswordRequestHandler : IRequestHandler<GetAdminPasswordRequest, Application.Models.Response<GetAdminPasswordResponse>>
    {
        private readonly FlapDbContext _dbContext;
        public GetAdminPasswordRequestHandler(FlapDbContext dbContext)
        {
            _dbContext = dbContext;
        }

        public async Task<Application.Models.Response<GetAdminPasswordResponse>> Handle(GetAdminPasswordRequest request, CancellationToken cancellationToken)
        {
            const string adminKullaniciAdi = "admin";
            var admin = await _dbContext.Kullanici
                .FirstOrDefaultAsync(k => k.KullaniciAdi == adminKullaniciAdi, cancellationToken);

            // When there is no admin row, or its Parola is null, the literal "admin" is returned
            // instead, so a missing user does not make this request fail.
            return new Application.Models.Response<GetAdminPasswordResponse>(new GetAdminPasswordResponse
            {
                Password = admin?.Parola ?? "admin"
            });
        }
    }
}
