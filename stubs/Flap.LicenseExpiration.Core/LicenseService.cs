/*
 * Stand-in for the maker's licence client (Flap.LicenseExpiration.Core, not served). The licence
 * server is not reachable from here, so every check answers "not valid": no licence ever passes.
 */
using Flap.LicenseExpiration.Core.Models;

namespace Flap.LicenseExpiration.Core.Services;

public interface ILicenseService
{
    Task<LicenseStatusResponse> CheckLicenseStatusAsync(LicenseStatusRequest request, TokenRequest? tokenRequest = null, CancellationToken cancellationToken = default);
    bool IsLicenseValid(LicenseStatusResponse? response);
}

public class LicenseService : ILicenseService
{
    public Task<LicenseStatusResponse> CheckLicenseStatusAsync(LicenseStatusRequest request, TokenRequest? tokenRequest = null, CancellationToken cancellationToken = default)
        => Task.FromResult(new LicenseStatusResponse { IsSuccess = false, Message = "Lisans sunucusuna ulaşılamadı; lisans doğrulanamadı." });

    public bool IsLicenseValid(LicenseStatusResponse? response) => false;
}
