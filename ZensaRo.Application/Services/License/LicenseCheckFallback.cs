/*
 * LicenseGate's second checker, used when the licence client fails to read the server's reply
 * (JSON or ExpireDate errors): it would ask the licence server again and read its reply leniently
 * (LicenseStatusResponseDto, FlexibleDateTimeJsonConverter). That server and its reply format come
 * with the maker's licence client, which is not available here, so every check is refused.
 */
using Flap.LicenseExpiration.Core.Models;
using ZensaRo.Application.Exceptions;
using ZensaRo.Application.Interfaces;

namespace ZensaRo.Application.Services.License;

public class LicenseCheckFallback
{
    public Task<LicenseGateResult> CheckAsync(LicenseStatusRequest request, TokenRequest tokenRequest, CancellationToken ct = default)
        => throw new LicenseNotValidException("Lisans sunucusuna ulaşılamadı; lisans doğrulanamadı.");
}
