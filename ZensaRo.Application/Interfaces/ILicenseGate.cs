/*
 * Licence check contract: CheckAsync returns a result and EnsureActiveAsync returns nothing. Both
 * accept an optional client app id that defaults to null.
 */
using System.Threading;
using System.Threading.Tasks;

namespace ZensaRo.Application.Interfaces;
public interface ILicenseGate
{
    Task<LicenseGateResult> CheckAsync(string? clientAppId = null, CancellationToken ct = default);
    Task EnsureActiveAsync(string? clientAppId = null, CancellationToken ct = default);
}
