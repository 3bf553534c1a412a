/*
 * Sets up the API's web layer and the e-document integration: controllers, a configurable default
 * CORS policy, JWT bearer authentication with an admin-only policy, Swagger with a Bearer scheme,
 * feature flags, an in-memory distributed cache, bound integration options and typed HTTP clients.
 * AddDefaultServices calls AddJwtBearerConfiguration itself, so that method needs no separate
 * call. AddAuthorizationConfiguration adds the permission, auth and license-gate services as
 * scoped, one instance per request. Each method returns the same collection so the calls chain, as
 * Program does.
 */
using System.Text;
using Flap.LicenseExpiration.Core;
using ZensaRo.Api.Services;
using ZensaRo.Application;
using ZensaRo.Application.Features.EDocumentIntegration.Configuration;
using ZensaRo.Application.Interfaces;
using ZensaRo.Application.Services;
using ZensaRo.Application.Services.License;
using Microsoft.AspNetCore.Authentication.JwtBearer;
using Microsoft.AspNetCore.Mvc;
using Microsoft.FeatureManagement;
using Microsoft.IdentityModel.Tokens;
using Microsoft.OpenApi.Models;
using Swashbuckle.AspNetCore.SwaggerGen;

namespace ZensaRo.API
{
    public static class ServiceCollectionExtensions
    {
        public static IServiceCollection AddDefaultServices(this IServiceCollection services,IConfiguration configuration)
        {
            services.AddControllers().ConfigureApiBehaviorOptions(options =>
           {
               // With this set, an invalid model no longer gets the automatic 400 response; the
               // action still runs, and checking the input falls to later code.
               options.SuppressModelStateInvalidFilter = true;               
           }).AddJson();
            services.AddCors(c =>
            {
                c.AddDefaultPolicy(options =>
                {
                    // A value of "a.com;b.com" gives two origins and a missing key gives ["*"]. An
                    // empty value gives a single empty origin, since splitting "" yields one empty
                    // string.
                    string[]? origins = configuration["AllowedOrigins"]?.Split(";") ?? ["*"];
                    options.WithOrigins(origins)
                        .AllowAnyMethod()
                        .AllowAnyHeader();
                });
            });

            services.AddJwtBearerConfiguration(configuration);
            services.AddFeatureManagement();

            services.AddSwaggerGen(options =>
            {
                // Type.ToString gives the namespace-qualified name, so classes that share a short
                // name in different namespaces get distinct schema ids instead of clashing.
                options.CustomSchemaIds(type => type.ToString());

                options.AddSecurityDefinition("Bearer", new OpenApiSecurityScheme
                {
                    Name = "Authorization",
                    Type = SecuritySchemeType.ApiKey,
                    Scheme = "Bearer",
                    BearerFormat = "JWT",
                    In = ParameterLocation.Header,
                    Description = "JWT Authorization header using the Bearer scheme. Example: \"Authorization: Bearer {token}\""
                });

                // Applies the scheme to every operation, and the Id below must equal the "Bearer"
                // definition name. Because it is an ApiKey header, Swagger UI sends the typed
                // value unchanged, so the user types "Bearer " before the token.
                options.AddSecurityRequirement(new OpenApiSecurityRequirement
                {
                    {
                        new OpenApiSecurityScheme
                        {
                            Reference = new OpenApiReference
                            {
                                Type = ReferenceType.SecurityScheme,
                                Id = "Bearer"
                            }
                        },
                        new string[] {}
                    }
                });
            });
            services.AddSwaggerGenNewtonsoftSupport();

            // Backs IDistributedCache with process memory, so cached entries are lost on restart
            // and are not shared between instances.
            services.AddDistributedMemoryCache();

            services.Configure<EDocumentIntegrationEndpointOptions>(configuration.GetSection("EDocumentIntegration:Endpoints"));
            services.Configure<EDocumentIntegrationCredentialOptions>(configuration.GetSection("EDocumentIntegration:Credentials"));
            services.Configure<EDocumentIntegrationLegacyIniOptions>(configuration.GetSection("EDocumentIntegration:LegacyIni"));
            services.Configure<EDocumentIntegrationSecretKeyOptions>(configuration.GetSection("EDocumentIntegration:SecretKey"));
            services.AddSingleton<IEDocumentContentRootProvider, WebHostEDocumentContentRootProvider>();
            services.AddSingleton<EDocumentIntegrationLegacyIniReader>();
            services.AddSingleton<EDocumentSecretKeyResolver>();
            // A factory is needed because the resolver takes the options value itself rather than
            // IOptions; as a singleton it reads that value once, on first resolution.
            services.AddSingleton(sp => new EDocumentEndpointResolver(
                sp.GetRequiredService<Microsoft.Extensions.Options.IOptions<EDocumentIntegrationEndpointOptions>>().Value,
                sp.GetRequiredService<EDocumentIntegrationLegacyIniReader>()));
            services.AddHttpClient<IEDocumentAuthenticationClient, EDocumentAuthenticationClient>();
            services.AddHttpClient<IEDocumentOperationsClient, EDocumentOperationsClient>();

            return services;
        }
        public static IServiceCollection AddJwtBearerConfiguration(this IServiceCollection services, IConfiguration configuration)
        {
            services.AddScoped<ITokenGenerator, TokenGenerator>();
            services.AddAuthentication(options =>
            {
                // Both match the JwtBearer handler's default scheme name, so a request without a
                // valid token is challenged with 401.
                options.DefaultAuthenticateScheme = "Bearer";
                options.DefaultChallengeScheme = "Bearer";

            })
            .AddJwtBearer(options =>
            {
                options.RequireHttpsMetadata = false;
                // Keeps the raw token in the authentication properties, where
                // GetTokenAsync("access_token") can read it.
                options.SaveToken = true;
                // A missing Security:Jwt:Key makes GetBytes throw when these options are first
                // built, not at startup.
                options.TokenValidationParameters = new TokenValidationParameters
                {
                    ValidateIssuer = true,
                    ValidateAudience = true,
                    ValidateLifetime = true,
                    ValidateIssuerSigningKey = true,
                    ValidIssuer = configuration["Security:Jwt:Issuer"],
                    ValidAudience = configuration["Security:Jwt:Audience"],
                    IssuerSigningKey = new SymmetricSecurityKey(Encoding.UTF8.GetBytes(configuration["Security:Jwt:Key"])),
                };
            });
            services.AddAuthorization(options =>
            {
                // The comparison ignores case, so a user named "Admin" or "ADMIN" also passes.
                options.AddPolicy("AdminOnly", policy =>
                    policy.RequireAuthenticatedUser()
                          .RequireAssertion(context =>
                              string.Equals(context.User.GetUserName(), "admin", StringComparison.OrdinalIgnoreCase)));
            });

            return services;
        }
        public static IServiceCollection AddAuthorizationConfiguration(this IServiceCollection services)
        {
            // Scoped, so every handler resolved within one request shares the same
            // UserPermissionService instance and its UserPermissions.
            services.AddScoped<UserPermissionService>();
            services.AddScoped<IAuthService, AuthService>();
            services.AddScoped<LicenseCheckFallback>();
            // License Gate
            services.AddScoped<ILicenseGate, LicenseGate>();
            return services;
        }
    }
}
