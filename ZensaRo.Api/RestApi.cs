/*
 * Hosts the same API inside another program. StartAsync builds a WebApplication from the caller's
 * port, connection strings and optional certificate, keeps it in a static field and runs it until
 * StopAsync stops and disposes it. Progress reaches subscribers through OnStateChange, which is
 * raised directly on start and failure and from the host lifetime callbacks while the app runs.
 * Only one app is held at a time.
 */
using ZensaRo.API;
using Flap.LicenseExpiration.Core.Configuration;
using ZensaRo.Application.Extensions;
using ZensaRo.Application.Mapping;
using ZensaRo.Persistence.Extensions;
using ZensaRo.Api.Log;
using ZensaRo.Api.Middlewares;
using Serilog;
using Microsoft.AspNetCore.Http;
using System.Security.Cryptography.X509Certificates;
using Microsoft.AspNetCore;

public static class RestApi
{
    /// <summary>
    /// Set by CreateApp and cleared by StopAsync, so it is null before the first start and after a
    /// stop, and Services returns null then too.
    /// </summary>
    private static WebApplication _app;

    // Servis sağlayıcısını dışarıya açıyoruz
    public static IServiceProvider Services => _app?.Services;

    /// <summary>
    /// Raised with a null sender; the tuple holds a display text and whether the app counts as
    /// running, which is still true while it is stopping.
    /// </summary>
    public static event EventHandler<(string State, bool IsRunning)>? OnStateChange;

    /// <summary>
    /// Service için optimize edilmiş WebApplication oluşturur
    /// Builder avantajları korunur (Services, Configuration erişimi vb.)
    /// </summary>
    private static WebApplication CreateApp(int port, string dbConn, string flapConn, bool useSSL = false, string certificatePath = "", string certificatePassword = "", string domainName = "")
    {
        // The environment is fixed to Development whatever the machine's settings say, so
        // Development-specific configuration applies in this mode.
        var options = new WebApplicationOptions
        {
            ApplicationName = "ZensaRo.Api",
            EnvironmentName = "Development",
            ContentRootPath = Directory.GetCurrentDirectory(),
            WebRootPath = "wwwroot"
        };

        var builder = WebApplication.CreateBuilder(options);

        // appsettings.json dosyalarını açık olarak yükle (Service modu için)
        var baseDir = AppContext.BaseDirectory;
        // Loaded from the executable's folder rather than the content root, so the files are found
        // even when the host starts the process from another working directory.
        builder.Configuration.AddJsonFile(Path.Combine(baseDir, "appsettings.json"), optional: true, reloadOnChange: false);
        builder.Configuration.AddJsonFile(Path.Combine(baseDir, "appsettings.Development.json"), optional: true, reloadOnChange: false);

        // ? Frontend'den gelen database bağlantılarını kaydet
        if (!string.IsNullOrWhiteSpace(dbConn))
        {
            // Writing through the configuration indexer overrides the JSON value for this key; a
            // null, empty or whitespace argument leaves the file value in place.
            builder.Configuration["ConnectionStrings:db"] = dbConn;
        }

        if (!string.IsNullOrWhiteSpace(flapConn))
        {
            builder.Configuration["ConnectionStrings:FlapDb"] = flapConn;
        }

        builder.Services.AddAutoMapper(_ => { }, typeof(SettingsMappingProfile).Assembly);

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

        builder.Services.AddSwaggerGen(options =>
        {
            options.EnableAnnotations();
        });
        builder.Services.AddCors(corsOptions =>
        {
            corsOptions.AddPolicy("AllowAll", policy =>
            {
                policy.AllowAnyOrigin()
                      .AllowAnyMethod()
                      .AllowAnyHeader();
            });
        });

        // ? SSL/HTTPS Yapılandırması
        builder.WebHost.ConfigureKestrel(serverOptions =>
        {
            // HTTPS is used only when it is requested and a certificate path is given; useSSL with
            // an empty path falls through to plain HTTP.
            if (useSSL && !string.IsNullOrEmpty(certificatePath))
            {
                // A failure here, such as a missing certificate file or a wrong password, is
                // caught below, and the same port is then served over plain HTTP instead.
                try
                {
                    // Sertifikayı yükle
                    var certificate = new X509Certificate2(certificatePath, certificatePassword);
                    
                    // Tüm IP'lerden de HTTPS'i aktif et (Domain erişimi için)
                    serverOptions.ListenAnyIP(port, listenOptions =>
                    {
                        listenOptions.UseHttps(certificate);
                        listenOptions.Protocols = Microsoft.AspNetCore.Server.Kestrel.Core.HttpProtocols.Http1AndHttp2;
                    });
                    
                    Logger.Write($"[API] HTTPS yapılandırıldı (Port: {port})");
                    Logger.Write($"[API] Sertifika: {certificate.Subject}");
                    Logger.Write($"[API] Thumbprint: {certificate.Thumbprint}");
                    
                    if (!string.IsNullOrEmpty(domainName))
                    {
                        Logger.Write($"[API] Domain: {domainName}");
                        
                        // Domain URL'i oluştur
                        string domainUrl;
                        // The default HTTPS port is left out of the logged URL: port 443 logs the
                        // bare domain, while 8443 logs the domain followed by :8443.
                        if (port == 443)
                        {
                            domainUrl = $"https://{domainName}";
                        }
                        else
                        {
                            domainUrl = $"https://{domainName}:{port}";
                        }

                        Logger.Write($"[API] ? URL: {domainUrl}");
                        Logger.Write($"[API] ? Swagger: {domainUrl}/swagger");
                    }
                    
                    Logger.Write($"[API] ? URL: https://localhost:{port}");
                    Logger.Write($"[API] ? Swagger: https://localhost:{port}/swagger");
                }
                catch (Exception ex)
                {
                    Logger.Write($"[API] ? SSL yapılandırma hatası : {ex.Message}");
                    Logger.Write($"[API] HTTP ile devam ediliyor...");
                    
                    // SSL başarısız olursa HTTP'ye fallback
                    serverOptions.ListenAnyIP(port);
                    Logger.Write($"[API] HTTP yapılandırıldı (Port: {port})");
                }
            }
            else
            {
                // Normal HTTP kullanımı (localhost ve IP'den erişim)
                serverOptions.ListenAnyIP(port); // Network erişimi için
                Logger.Write($"[API] HTTP yapılandırıldı (Port: {port})");
                
                // Same rule for plain HTTP: port 80 logs localhost with no port, while 5000 logs
                // localhost:5000.
                string httpUrl = port == 80 ? "http://localhost" : $"http://localhost:{port}";
                Logger.Write($"[API] URL: {httpUrl}");
                Logger.Write($"[API] Swagger: {httpUrl}/swagger");
            }
        });

        // Response sıkıştırma ayarları
        builder.Services.AddResponseCompression(options =>
        {
            options.EnableForHttps = true;
            options.MimeTypes = new[] { "application/json", "text/plain" };
            options.Providers.Add<Microsoft.AspNetCore.ResponseCompression.BrotliCompressionProvider>();
            options.Providers.Add<Microsoft.AspNetCore.ResponseCompression.GzipCompressionProvider>();
        });

        // The app is stored before the pipeline is set up because RegisterLifetimeEvents reads the
        // static field rather than taking a parameter.
        _app = builder.Build();



        _app.UseMaintenance()
            .UseCustomExceptionHandler()
            .UseCors("AllowAll")
            .UseAuthentication()
            .UseAuthorization()
            .UseDocumentation();

        // Permission middleware - Auth'dan sonra, MapControllers'dan önce
        _app.UseMiddleware<PermissionMiddleware>();

        // Route'ları sadece bir kez register et
        _app.MapGet("/", () => "ZensaRo");
        _app.MapControllers();

        RegisterLifetimeEvents();

        return _app;
    }

    private static void RegisterLifetimeEvents()
    {
        if (_app is null) return;

        // Stopping reports the app as still running, stopped reports it as not running, and
        // started fires once the server is listening.
        _app.Lifetime.ApplicationStopping.Register(() =>
        {
            OnStateChange?.Invoke(null, ("Durduruluyor...", true));
        });

        _app.Lifetime.ApplicationStopped.Register(() =>
        {
            OnStateChange?.Invoke(null, ("Durduruldu", false));
            Logger.Write("Servis durduruldu.");
        });

        _app.Lifetime.ApplicationStarted.Register(() =>
        {
            OnStateChange?.Invoke(null, ("Çalışıyor", true));
            Logger.Write("Servis başlatıldı.");
        });
    }

    public static async Task StartAsync(int port, string dbConn, string flapConn, bool useSSL = false, string certificatePath = "", string certificatePassword = "", string domainName = "")
    {
        // Raised before anything is built, so subscribers see a starting state even if building
        // fails straight away.
        OnStateChange?.Invoke(null, ("Başlatılıyor...", true));

        try
        {
            // Servis modu için optimize edilmiş app'i oluştur
            // Builder avantajları korunur: Services, Configuration erişimi
            CreateApp(port, dbConn, flapConn, useSSL, certificatePath, certificatePassword, domainName);

            if (_app is null)
                throw new Exception("_app oluşturulamadı.");

            // RunAsync completes only after the host shuts down, so the task returned by
            // StartAsync stays pending for the app's whole lifetime.
            await _app.RunAsync();
        }
        catch (Exception ex)
        {
            // Build, bind and run errors are swallowed after being reported and logged, so callers
            // learn of a failed start only through OnStateChange and the log, not through the
            // returned task.
            OnStateChange?.Invoke(null, ("Başlatılamadı", false));
            Logger.Write($"StartAsync Hata: {ex}");
        }
    }

    public static async Task StopAsync()
    {
        if (_app is not null)
        {
            // Stopping first lets the lifetime callbacks report the stopping and stopped states
            // and ends the RunAsync awaited in StartAsync. Disposing then releases the container,
            // and clearing the field lets a later StartAsync build a fresh app.
            await _app.StopAsync();
            await _app.DisposeAsync();
            _app = null;
        }
    }
}
