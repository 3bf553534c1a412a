/*
 * Reads single values from the signed-in user's claims by exact claim type, taking the first
 * match.
 */
using System.Security.Claims;

namespace ZensaRo.Application;

public static class ClaimsExtensions
{
    /// <summary>
    /// Unlike the string helpers, this parses the value into a Guid, so a missing userid claim or a
    /// non-GUID value makes Guid.Parse throw instead of returning null.
    /// </summary>
    public static Guid GetUserId(this ClaimsPrincipal user)
    {
        var userIdClaim = user.Claims.FirstOrDefault(claim => claim.Type == "userid")?.Value;
        var convertedUserId = Guid.Parse(userIdClaim);
        return convertedUserId;
    }

    /// <summary>
    /// These helpers return the raw claim string, or null when no claim of that type exists; type
    /// matching is ordinal and case-sensitive.
    /// </summary>
    public static string? GetUserIdValue(this ClaimsPrincipal user)
        => user.Claims.FirstOrDefault(claim => claim.Type == "userid")?.Value;

    public static string? GetFullName(this ClaimsPrincipal user)
        => user.Claims.FirstOrDefault(claim => claim.Type == "fullname")?.Value;

    /// <summary>
    /// Email alone is looked up by its full schema claim URI instead of a short name.
    /// </summary>
    public static string? GetEmail(this ClaimsPrincipal user)
        => user.Claims.FirstOrDefault(claim => claim.Type == "http://schemas.xmlsoap.org/ws/2005/05/identity/claims/emailaddress")?.Value;

    public static string? GetCompanyName(this ClaimsPrincipal user)
        => user.Claims.FirstOrDefault(claim => claim.Type == "companyname")?.Value;

    public static string? GetUserName(this ClaimsPrincipal user)
        => user.Claims.FirstOrDefault(claim => claim.Type == "username")?.Value;

    public static string? GetBranchId(this ClaimsPrincipal user)
        => user.Claims.FirstOrDefault(claim => claim.Type == "branchId")?.Value;

    public static string? GetCompanyCode(this ClaimsPrincipal user)
        => user.Claims.FirstOrDefault(claim => claim.Type == "companycode")?.Value;
}
