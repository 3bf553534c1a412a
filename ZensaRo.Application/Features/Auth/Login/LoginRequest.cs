/*
 * Handles a login request that carries a user name, password, company ID and client app ID. The
 * handler first looks up a user row whose name and password both match, then the company by ID,
 * then awaits the license gate's check for the client app. It throws at a failed user or company
 * lookup. Otherwise the token generator issues an access token and its expiry, and a random
 * refresh token valid for one day is created. Both tokens are stored in a KullaniciToken row, and
 * the response returns them together with the user and company details.
 */
using ZensaRo.Application.Exceptions;
using ZensaRo.Application.Interfaces;
using ZensaRo.Application.Models;
using ZensaRo.Domain.Entities.Flap;
using ZensaRo.Persistence;
using FluentValidation;
using MediatR;
using Microsoft.EntityFrameworkCore;
using Swashbuckle.AspNetCore.Annotations;
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace ZensaRo.Application.Features.Auth.Login
{
    /// <summary>
    /// ClientAppId must be one of the fixed names in LoginRequestValidator, and the handler passes
    /// it to the license gate.
    /// </summary>
    public record LoginRequest(
       string UserName,
       string Password,
       int CompanyId,
       [property: SwaggerSchema("FlapApiGeliştirme", Nullable = false)] string ClientAppId) : IRequest<Response<LoginResponse>>;


    public class LoginRequestHandler : IRequestHandler<LoginRequest, Response<LoginResponse>>
    {
        private readonly FlapDbContext dbContext;
        private readonly ITokenGenerator tokenGenerator;
        private readonly ILicenseGate licenseGate;

        public LoginRequestHandler(FlapDbContext dbContext, ITokenGenerator tokenGenerator, ILicenseGate licenseGate)
        {
            this.dbContext = dbContext;
            this.tokenGenerator = tokenGenerator;
            this.licenseGate = licenseGate;
        }

        /// <summary>
        /// User and company are checked before the license call, so an unknown user or company
        /// fails without reaching the gate; the token row is written only after all checks.
        /// </summary>
        public async Task<Response<LoginResponse>> Handle(LoginRequest request, CancellationToken cancellationToken)
        {


            // Kullanıcı doğrulama
            var user = await dbContext.Kullanici
                .FirstOrDefaultAsync(w => w.KullaniciAdi == request.UserName && w.Parola == request.Password, cancellationToken);

            // A wrong user name and a wrong password give the same exception because both are
            // matched in one query.
            if (user == null)
            {
                throw new UserNotFoundException("Kullanıcı bulunamadı veya şifre yanlış.");
            }

            // Şirket doğrulama
            var company = await dbContext.Sirket
                .FirstOrDefaultAsync(s => s.ID == request.CompanyId, cancellationToken);

            if (company == null)
            {
                throw new CompanyNotFoundException("Şirket bulunamadı.");
            }


            // Lisans kontrolü
            await this.licenseGate.EnsureActiveAsync(request.ClientAppId, cancellationToken);

            // Adi and Soyadi are joined with one space; a null part becomes an empty string,
            // leaving a leading or trailing space.
            string userFullName = $"{user.Adi} {user.Soyadi}";

            (string accessToken, DateTime expiresAt) = await this.tokenGenerator.Generate(
                   user.ID.ToString(),
                   user.KullaniciAdi,
                   userFullName,
                   company?.SirketAdi ?? "",
                    user.KullaniciAdi,
                   "1",
                   company?.SirketKodu);

            // Refresh token üret
            string refreshToken = Convert.ToBase64String(
                System.Text.Encoding.UTF8.GetBytes(Guid.NewGuid().ToString())
            );
            // The refresh expiry is one day from now in UTC and does not depend on the access
            // token expiry returned by the generator.
            var refreshExpiresAt = DateTime.UtcNow.AddDays(1);

            // Holds the user ID, both tokens and the refresh expiry; it is added and saved in one
            // SaveChangesAsync call.
            var userToken = new KullaniciToken(
                user.ID,
                accessToken,
                refreshToken,
                refreshExpiresAt
            );

            dbContext.KullaniciToken.Add(userToken);
            await dbContext.SaveChangesAsync(cancellationToken);

            // ExpiresAt comes from the token generator, while the refresh values are read back
            // from the stored row; BranchId is set to the company ID.
            return new Response<LoginResponse>(new LoginResponse
            {
                Token = userToken.AccessToken,
                RefreshToken = userToken.RefreshToken,
                ExpiresAt = expiresAt,
                RefreshTokenExpiresAt = userToken.RefreshTokenExpiresAt,
                UserId = user.ID.ToString(),
                UserName = request.UserName,
                Name = userFullName,
                BranchId = company!.ID,
                CompanyName = company?.SirketAdi ?? "",
                CompanyCode = company?.SirketKodu ?? "",
            });

        }

    }




}
