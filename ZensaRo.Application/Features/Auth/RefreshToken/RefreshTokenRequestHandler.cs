/*
 * Exchanges a stored refresh token for a new access token and refresh token. It finds the token
 * row that matches both the supplied token and the user ID, and rejects the row if its expiry has
 * passed. It then loads the user and, unless the user name is admin, the company, and requires an
 * active license before any token is generated. The new token row and the retirement of the old
 * one are written in a single SaveChangesAsync call.
 */
using MediatR;
using ZensaRo.Application.Models;
using ZensaRo.Application.Exceptions;
using ZensaRo.Application.Interfaces;
using System.Text;
using Microsoft.EntityFrameworkCore;
using ZensaRo.Domain.Entities.Flap;
using ZensaRo.Persistence;

namespace ZensaRo.Application.Features.Auth.RefreshToken;

public class RefreshTokenRequestHandler : IRequestHandler<RefreshTokenRequest, Response<RefreshTokenResponse>>
{
    private readonly FlapDbContext _dbContext;
    private readonly ITokenGenerator _tokenGenerator;
    private readonly ILicenseGate _licenseGate;

    public RefreshTokenRequestHandler(
        FlapDbContext dbContext,
        ITokenGenerator tokenGenerator,
        ILicenseGate licenseGate)
    {
        _dbContext = dbContext;
        _tokenGenerator = tokenGenerator;
        _licenseGate = licenseGate;
    }

    public async Task<Response<RefreshTokenResponse>> Handle(RefreshTokenRequest request, CancellationToken cancellationToken)
    {
        // Both the token and the user ID must match, so a valid token sent with another user's ID
        // finds no row.
        var oldTokenData = await _dbContext.KullaniciToken
            .FirstOrDefaultAsync(t => t.RefreshToken == request.RefreshToken
                                   && t.KullaniciId == request.UserId, cancellationToken);

        if (oldTokenData == null)
        {
            throw new TokenDataNotFoundException("Geçersiz veya bulunmayan anahtar.");
        }

        // The check is strictly less-than in UTC, so a token whose expiry equals the current
        // instant still passes.
        if (oldTokenData.RefreshTokenExpiresAt < DateTime.UtcNow)
        {
            throw new TokenExpiredException("Anahtar süresi dolmuş.");
        }

        var user = await _dbContext.Kullanici.FirstOrDefaultAsync(u => u.ID == request.UserId, cancellationToken);

        if (user == null)
        {
            throw new UserNotFoundException("Kullanıcı bulunamadı.");
        }

        Sirket? company = null;
        // A user named admin, in any letter case, skips the company lookup, so the generator
        // receives null for the company name and code.
        if (!string.Equals(user.KullaniciAdi, "admin", StringComparison.OrdinalIgnoreCase))
        {
            company = await _dbContext.Sirket
                .FirstOrDefaultAsync(s => s.ID == request.CompanyId, cancellationToken);

            if (company == null)
            {
                throw new CompanyNotFoundException("Şirket bulunamadı.");
            }
        }

        // Runs only after the token, user and company checks pass, and before any token is created
        // or saved.
        await _licenseGate.EnsureActiveAsync(ct: cancellationToken);


        var userFullName = user.Adi + " " + user.Soyadi;
        var tokenData = await _tokenGenerator.Generate(user.ID.ToString(), user.KullaniciAdi, userFullName, company?.SirketAdi, user.KullaniciAdi, user.SubeId, company?.SirketKodu);

        // A 36-character GUID string encodes to 48 Base64 characters; despite its name, the
        // variable holds GUID text, not raw bytes.
        var refreshTokenBytes = Guid.NewGuid().ToString();
        var refreshToken = Convert.ToBase64String(Encoding.UTF8.GetBytes(refreshTokenBytes));

        // Each new refresh token is valid for one day from now, in UTC.
        var userToken = new KullaniciToken(user.ID, tokenData.token, refreshToken, DateTime.UtcNow.AddDays(1));

        _dbContext.KullaniciToken.Add(userToken);

        // The old token is retired by moving its expiry to now rather than deleting the row, so a
        // later reuse fails the expiry check above.
        oldTokenData.RefreshTokenExpiresAt = DateTime.UtcNow;
        _dbContext.KullaniciToken.Update(oldTokenData);

        await _dbContext.SaveChangesAsync(cancellationToken);

        // ExpiresAt comes from the token generator, while RefreshTokenExpiresAt is the one-day
        // value stored on the new row.
        return new Response<RefreshTokenResponse>(
            new RefreshTokenResponse
            {
                Token = userToken.AccessToken,
                RefreshToken = userToken.RefreshToken,
                ExpiresAt = tokenData.expiryDate,
                RefreshTokenExpiresAt = userToken.RefreshTokenExpiresAt,
                UserId = user.ID.ToString(),
                UserName = user.KullaniciAdi,
                Name = userFullName
            });
    }
}
