/*
 * Names the feature flag that toggles maintenance mode, kept as a shared constant.
 */
namespace ZensaRo.Api.Constants;
public class FeatureFlagConstants
{
    public const string MaintenanceMode = "MaintenanceModeEnabled";
}
