/*
 * Stand-in for the maker's licence client (Flap.LicenseExpiration.Core, not served): registers the
 * always-refusing ILicenseService.
 */
using Flap.LicenseExpiration.Core.Services;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;

namespace Flap.LicenseExpiration.Core.Configuration;

public static class LicenseServiceCollectionExtensions
{
    public static IServiceCollection AddLicenseService(this IServiceCollection services, IConfiguration configuration)
        => services.AddSingleton<ILicenseService, LicenseService>();
}
