/*
 * Carries the refresh token to look up, the user it must belong to, and the company to put into
 * the new access token.
 */
using MediatR;
using ZensaRo.Application.Models;

namespace ZensaRo.Application.Features.Auth.RefreshToken;

public class RefreshTokenRequest : IRequest<Response<RefreshTokenResponse>>
{
    public string RefreshToken { get; set; } = string.Empty;
    public int UserId { get; set; }
    public int CompanyId { get; set; }
}
