/*
 * Short-circuits requests with a plain "Maintenance Mode" body while the MaintenanceModeEnabled
 * feature flag is on, and otherwise passes each request to the next middleware. UseMaintenance
 * registers it in the pipeline, so only components added after it are skipped.
 */
using Microsoft.FeatureManagement;

namespace ZensaRo.Api.Middlewares
{
    public class MaintenanceMiddleware
    {
        private readonly RequestDelegate _next;
        private readonly IFeatureManager _featureManager;

        public MaintenanceMiddleware(RequestDelegate next, IFeatureManager featureManager)
        {
            _next = next;
            _featureManager = featureManager;
        }

        public async Task InvokeAsync(HttpContext context)
        {
            // The flag is evaluated on every request.
            if (await _featureManager.IsEnabledAsync("MaintenanceModeEnabled"))
            {
                string responseText = $"Maintenance Mode";
                using MemoryStream memoryStream = new();
                StreamWriter sw = new(memoryStream);

                await sw.WriteAsync(responseText);
                await sw.FlushAsync();
                memoryStream.Seek(0, SeekOrigin.Begin);
                // No status code or content type is set, so the response keeps its defaults.
                await memoryStream.CopyToAsync(context.Response.Body);
            }
            else await _next.Invoke(context);
        }
    }
    public static class MaintenanceMiddlewareExtensions
    {
        public static IApplicationBuilder UseMaintenance(this IApplicationBuilder builder)
        {
            return builder.UseMiddleware<MaintenanceMiddleware>();
        }
    }
}
