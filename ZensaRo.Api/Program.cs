/*
 * Runs the API as a standalone web process: it registers logging, mapping, application,
 * persistence, authorization and license services, an open CORS policy and the OpenAPI document,
 * then builds the pipeline and blocks in RunAsync until the host shuts down. The service setup and
 * middleware order match the hosted start path in RestApi, so a change to one usually belongs in
 * the other too.
 */
using AutoMapper;
using ZensaRo.API;
using ZensaRo.Api.Middlewares;
using ZensaRo.Application.Mapping;
using Flap.LicenseExpiration.Core.Configuration;
using ZensaRo.Application.Extensions;
using ZensaRo.Persistence.Extensions;
using Serilog;

internal class Program
{
    static async Task Main(string[] args)
    {
        var builder = WebApplication.CreateBuilder(args);

        // AutoMapper yapılandırması
        builder.Services.AddAutoMapper(_ => { },
            typeof(SettingsMappingProfile).Assembly
        );

        builder.Host.UseSerilog((context, configuration) => configuration
            .WriteTo.Console());
        builder.Services
            .AddDefaultServices(builder.Configuration)
            .AddAuthorizationConfiguration()
            .AddApplication()
            .AddInfrastructure(builder.Configuration);

        builder.Services.AddLicenseService(
            builder.Configuration);

        builder.Services.AddHttpContextAccessor();

        builder.Services.AddCors(options =>
        {
            options.AddPolicy("AllowAll", policy =>
            {
                policy.AllowAnyOrigin()
                      .AllowAnyMethod()
                      .AllowAnyHeader();
            });
        });

        builder.Services.AddSwaggerGen(options =>
        {
            options.SwaggerDoc("v1", new Microsoft.OpenApi.Models.OpenApiInfo
            {
                Title = "ZensaRo.Api",
                Version = "v1",
                Description = "ZensaRo REST API dokümantasyonu"
            });
            options.EnableAnnotations();
        });

        var app = builder.Build();



        // Order matters here: each middleware only sees requests that the ones before it pass on,
        // and the exception handler only catches failures raised by what follows it.
        app.UseMaintenance()
            .UseCustomExceptionHandler()
            .UseCors("AllowAll")
            .UseAuthentication()
            .UseAuthorization()
            .UseDocumentation();

        // Permission middleware - Auth'dan sonra, MapControllers'dan önce
        app.UseMiddleware<PermissionMiddleware>();

        app.MapGet("/", () => "ZensaRo");

        app.MapControllers();

        await app.RunAsync();
    }
}
