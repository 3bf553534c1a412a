/*
 * Builds an HMAC-SHA256 signed JWT for a signed-in user. Key, issuer, audience and lifetime in
 * minutes are read from Security:Jwt once at construction. Each call adds identity claims plus one
 * role claim per role from the auth service, and returns the serialized token with its UTC expiry.
 */
using System.IdentityModel.Tokens.Jwt;
using System.Security.Claims;
using System.Text;
using ZensaRo.Application.Extensions;
using ZensaRo.Application.Interfaces;
using ZensaRo.Application.Models.Authority.Dtos;
using Microsoft.Extensions.Configuration;
using Microsoft.IdentityModel.Tokens;



namespace ZensaRo.Application.Services;

public class TokenGenerator : ITokenGenerator
{
    private readonly IAuthService _authService;

    private readonly string _key;
    private readonly string _issuer;
    private readonly string _audience;
    private readonly string _expiryMinutes;

    public TokenGenerator(IAuthService authService,IConfiguration configuration)
    {
        _authService = authService;
        _key = configuration.GetConfigurationValue("Security:Jwt:Key");
        _issuer = configuration.GetConfigurationValue("Security:Jwt:Issuer");
        _audience = configuration.GetConfigurationValue("Security:Jwt:Audience");
        _expiryMinutes = configuration.GetConfigurationValue("Security:Jwt:ExpiryMinutes");
    }

    public async Task<(string, DateTime)> Generate(string userId, string email, string fullName, string companyName, string userName, string branchId, string companyCode)
    {
        // The key is the UTF-8 bytes of the configured text. The token library refuses HMAC-SHA256
        // keys shorter than 256 bits, 32 bytes, when signing.
        var key = new SymmetricSecurityKey(Encoding.UTF8.GetBytes(_key));
        var signingCredentials = new SigningCredentials(key, SecurityAlgorithms.HmacSha256);

        var issueDate = DateTime.UtcNow;
        var expiryDate = issueDate.AddMinutes(Convert.ToDouble(_expiryMinutes));

        // Email fills both sub and email, and userId fills both jti and userid. Claim rejects a
        // null value, so every argument here must be non-null, while companyName and companyCode
        // may be null.
        var claims = new List<Claim>
        {
            new Claim("sub",email),
            new Claim("jti",userId),
            new Claim("email",email),
            new Claim("userid",userId),
            new Claim("fullname",fullName),
            new Claim("username",userName),
            new Claim("branchId",branchId),
        };
        if (companyName != null)
        {
            claims.Add(new Claim("companyname", companyName));
        }
        if (companyCode != null)
        {
            claims.Add(new Claim("companycode", companyCode));
        }

        //Yetkileri token i ekleyelim. Otomatik olarak tokendan yetkilere ulaşalım.
        var roles = await _authService.GetRolesByLicensePermissions();
        // Each role becomes a ClaimTypes.Role claim, which role-based authorization reads from the
        // token. Duplicate roles give duplicate claims.
        claims.AddRange(roles.Select(role => new Claim(ClaimTypes.Role, role)));

        var jwtSecurityToken = new JwtSecurityToken(_issuer, _audience, claims
            , null, expiryDate, signingCredentials);


        // The returned expiry is the same value passed to the token, so callers see exactly the
        // token's expiry time.
        return (new JwtSecurityTokenHandler().WriteToken(jwtSecurityToken), expiryDate);
    }
}
