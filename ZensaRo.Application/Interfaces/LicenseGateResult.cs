using System;

namespace ZensaRo.Application.Interfaces
{
    /// <summary>
    /// Lisans doğrulama sonucunu temsil eden record türü.
    /// </summary>
    public sealed record LicenseGateResult(
        bool IsValid,
        bool? IsActive,
        bool? IsLocked,
        bool? IsExpired,
        DateTime? ExpireDate,
        string Message,
        string MessageDetail);
}
