/*
 * Carries a new access token and refresh token with their expiries, plus the user identity, like
 * the login result but without the company fields.
 */
using System;

namespace ZensaRo.Application.Features.Auth.RefreshToken
{
    public class RefreshTokenResponse
    {
        public string Token { get; set; } = string.Empty;
        public DateTime ExpiresAt { get; set; }
        public string RefreshToken { get; set; } = string.Empty;
        public DateTime RefreshTokenExpiresAt { get; set; }
        public string UserId { get; set; } = string.Empty;
        public string UserName { get; set; } = string.Empty;
        public string Name { get; set; } = string.Empty;
    }
}
