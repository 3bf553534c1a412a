/*
 * Loads the signed-in user's permissions before the rest of the pipeline runs. It stores them in
 * the UserPermissionService resolved from the request's service provider. A user named admin gets
 * admin permissions, and any other user gets permissions looked up by company code and user name.
 * If either claim is missing, nothing is stored and the request still continues. Exceptions from
 * loading or from later middleware are logged and rethrown.
 */
using ZensaRo.Application;
using ZensaRo.Application.Interfaces;
using ZensaRo.Application.Services;

namespace ZensaRo.Api.Middlewares
{
        public class PermissionMiddleware
        {
            private RequestDelegate _next;
            private readonly ILogger<PermissionMiddleware> _logger;

            public PermissionMiddleware(RequestDelegate next, ILogger<PermissionMiddleware> logger)
            {
                _next = next;
                _logger = logger;
            }

            public async Task InvokeAsync(HttpContext context, IServiceProvider serviceProvider)
            {
                IAuthService authService  = serviceProvider.GetRequiredService<IAuthService>();
                UserPermissionService userPermissionService = serviceProvider.GetRequiredService<UserPermissionService>();
                try
                {
                    string? userCompanyCode = context.User.GetCompanyCode();
                    string? username = context.User.GetUserName();
                    if (userCompanyCode != null && username != null)
                    {
                        // The comparison ignores case, so "Admin" also takes the admin path,
                        // whatever the company code.
                        var permissions = string.Equals(username, "admin", StringComparison.OrdinalIgnoreCase)
                            ? await authService.GetAdminPermissions()
                            : await authService.GetUserPermissions(userCompanyCode, username);
                        userPermissionService.SetUserPermissionDto(permissions);
                    }
                    await _next(context);
                }
                catch (Exception error)
                {
                    // Logs under a fixed message, then rethrows so outer handlers still receive
                    // the original exception.
                    _logger.LogError(error, "Error in CustomMiddlewareWithServices");
                    throw;
                }
            }
        }
}
