/*
 * Test host: the API's own Program through WebApplicationFactory, and bearer tokens minted with the
 * appsettings key, issuer and audience carrying the claims that login writes.
 */
using System.IdentityModel.Tokens.Jwt;
using System.Net.Http.Headers;
using System.Security.Claims;
using System.Text;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.IdentityModel.Tokens;

namespace ZensaRo.Tests;

/// <summary>
/// The factory is anchored on the API's controller base type, so it boots the API's own Program and
/// configuration. One instance is shared by every test class in the "api" collection.
/// </summary>
public class ApiFactory : WebApplicationFactory<ZensaRo.Api.Controllers.BaseController>
{
    public HttpClient ClientWithToken(string username, string companyCode, params string[] roles)
    {
        var client = CreateClient();
        // Each client gets its own Authorization header, so tokens for different users or roles
        // never mix between clients.
        client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", Token(username, companyCode, roles));
        return client;
    }

    public string Token(string username, string companyCode, params string[] roles)
    {
        // Reading Services builds the host if it is not built yet. The token validates only
        // because key, issuer and audience come from the same configuration the API checks
        // against.
        var config = Services.GetRequiredService<IConfiguration>();
        var claims = new List<Claim> { new("username", username), new("companycode", companyCode) };
        claims.AddRange(roles.Select(r => new Claim(ClaimTypes.Role, r)));
        var key = new SymmetricSecurityKey(Encoding.UTF8.GetBytes(config["Security:Jwt:Key"]!));
        var token = new JwtSecurityToken(config["Security:Jwt:Issuer"], config["Security:Jwt:Audience"], claims,
            expires: DateTime.UtcNow.AddMinutes(30), signingCredentials: new SigningCredentials(key, SecurityAlgorithms.HmacSha256));
        return new JwtSecurityTokenHandler().WriteToken(token);
    }
}

/// <summary>
/// Tests marked [Collection("api")] share one ApiFactory, and xUnit runs the tests of one
/// collection one at a time, not in parallel.
/// </summary>
[CollectionDefinition("api")]
public class ApiCollection : ICollectionFixture<ApiFactory>
{
}
