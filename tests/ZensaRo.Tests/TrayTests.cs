/*
 * The tray program's rules that run without Windows: the encrypted settings file, the connection
 * string shown on screen, the report licence code, the web UI file server and the self-signed
 * certificate.
 */
#if WINDOWS // the tray program targets net10.0-windows; this file builds once the test project does too
using System.Diagnostics;
using System.IO.Pipes;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;
using System.Text.Json;
using System.Text.RegularExpressions;
using ZensaRo.Option.Classes;

namespace ZensaRo.Tests;

public class TrayTests
{
    private static string TempDir() => Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "tray-" + Guid.NewGuid().ToString("N"))).FullName;

    [Fact]
    public void Settings_missing_file_gives_defaults_and_saves_encrypted()
    {
        var file = Path.Combine(TempDir(), "FlapService3Settings.Option.bin");
        Settings.Load(file);
        Assert.Equal("5025", Settings.Instance.ServiceSettings.LocalPort);
        Assert.True(Settings.Instance.SysDbSettings.IsEmpty);

        Settings.Instance.SysDbSettings = new DbSettings { Server = "127.0.0.1,1433", Database = "FLAP", UserName = "sa", Password = "Gizli-123" };
        Settings.Instance.SaveChanges();

        var text = File.ReadAllText(file);
        Assert.DoesNotContain("Gizli-123", text);
        var saved = JsonSerializer.Deserialize<Settings>(Encryption.Decrypt(text))!;
        Assert.Equal("Gizli-123", saved.SysDbSettings.Password);
        Assert.Contains("Password=Gizli-123", saved.SysDbSettings.ConnectionString);
    }

    [Fact]
    public void Displayed_connection_string_hides_the_password()
    {
        var db = new DbSettings { Server = "srv", Database = "FLAP", UserName = "sa", Password = "Gizli-123" };
        db.UpdateConnectionString();
        db.UpdateDisplayedConnectionString();
        Assert.Contains("Password=Gizli-123", db.ConnectionString);
        Assert.DoesNotContain("Gizli-123", db.DisplayedConnectionString);
        Assert.Contains("Data Source=srv", db.DisplayedConnectionString);
    }

    [Fact]
    public void Report_licence_code_is_year_then_letters_and_digits()
    {
        var code = RaporLicenseCodeGenerator.Generate(10);
        Assert.Matches(new Regex($"^{DateTime.UtcNow.Year}[A-Z0-9]{{6}}$"), code);
        Assert.Throws<ArgumentOutOfRangeException>(() => RaporLicenseCodeGenerator.Generate(4));
    }

    [Fact]
    public async Task Static_server_serves_files_and_falls_back_to_index_html()
    {
        var dir = TempDir();
        File.WriteAllText(Path.Combine(dir, "index.html"), "<html>app</html>");
        File.WriteAllText(Path.Combine(dir, "app.js"), "run()");
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        var port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();

        var server = new StaticFileServer();
        var run = server.StartAsync(port, dir, "127.0.0.1");
        for (var i = 0; i < 50 && !server.IsRunning && !run.IsCompleted; i++)
            await Task.Delay(100);
        Assert.True(server.IsRunning);
        try
        {
            using var http = new HttpClient { BaseAddress = new Uri($"http://localhost:{port}/") };
            Assert.Equal("<html>app</html>", await http.GetStringAsync("/"));
            Assert.Equal("<html>app</html>", await http.GetStringAsync("/orders/42"));
            var js = await http.GetAsync("/app.js");
            Assert.Equal("run()", await js.Content.ReadAsStringAsync());
            Assert.StartsWith("application/javascript", js.Content.Headers.ContentType!.ToString());
            Assert.Equal(HttpStatusCode.NotFound, (await http.GetAsync("/logo.png")).StatusCode);
        }
        finally
        {
            await server.StopAsync();
        }
    }

    [Fact]
    public void Self_signed_certificate_loads_with_its_key_and_names()
    {
        var path = Path.Combine(TempDir(), "ornek_local_api_cert.pfx");
        Assert.Equal(path, SslCertificateManager.CreateSelfSignedCertificate("ornek.local", "pw", path, 1));
        Assert.True(SslCertificateManager.ValidateCertificate(path, "pw", out var error), error);
        using var cert = X509CertificateLoader.LoadPkcs12FromFile(path, "pw");
        Assert.True(cert.HasPrivateKey);
        Assert.Equal("CN=ornek.local, O=Sample Labs, OU=IT", cert.Subject);
        // Creation also trusts it in a Root store; the test takes it out again.
        SslCertificateManager.RemoveCertificateFromTrustedRoot(cert.Thumbprint);
    }

    [Fact]
    public void Self_signed_certificate_cannot_sign_other_certificates()
    {
        var path = Path.Combine(TempDir(), "ornek_local_api_cert.pfx");
        SslCertificateManager.CreateSelfSignedCertificate("ornek.local", "pw", path, 1);
        using var cert = X509CertificateLoader.LoadPkcs12FromFile(path, "pw");
        SslCertificateManager.RemoveCertificateFromTrustedRoot(cert.Thumbprint);
        Assert.False(cert.Extensions.OfType<X509BasicConstraintsExtension>().Single().CertificateAuthority);
        Assert.False(cert.Extensions.OfType<X509KeyUsageExtension>().Single().KeyUsages.HasFlag(X509KeyUsageFlags.KeyCertSign));
    }

    [Theory]
    [InlineData("myserver:5025", "myserver")]
    [InlineData("http://myserver:5025/", "myserver")]
    public void Configured_address_keeps_its_host_name(string configured, string host)
    {
        var extractHost = typeof(Network).GetMethod("ExtractHost", BindingFlags.NonPublic | BindingFlags.Static)!;
        Assert.Equal(host, extractHost.Invoke(null, [configured]));
    }

    [Fact]
    public async Task Print_job_reaches_a_print_service_that_is_already_running()
    {
        // A process with the print service's name (a copy of sleep) and the pipe it serves.
        var exe = Path.Combine(TempDir(), "FlapServer.Print.Son");
        File.Copy("/bin/sleep", exe);
        using var service = Process.Start(exe, "60");
        try
        {
            await using var pipe = new NamedPipeServerStream("minetra-printing-pipe-option", PipeDirection.InOut, 1, PipeTransmissionMode.Byte, PipeOptions.Asynchronous);
            var serve = Task.Run(async () =>
            {
                await pipe.WaitForConnectionAsync();
                await pipe.ReadAsync(new byte[4096]);
                await pipe.WriteAsync("OK"u8.ToArray());
            });
            Assert.Equal("OK", await PrintServiceClient.PrintAsync(12, "A1", "01", "D1", false));
            await serve;
        }
        finally
        {
            service.Kill();
        }
    }
}
#endif
