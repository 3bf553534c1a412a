/*
 * The API's start (root, OpenAPI document, 401 without a token, login refused without SQL Server)
 * and the exception handler's answers, with the registered validators running before the handler.
 */
using System.Diagnostics;
using System.Net;
using System.Net.Http.Json;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using MediatR;
using Microsoft.AspNetCore.Cors.Infrastructure;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.TestHost;
using Microsoft.Extensions.DependencyInjection;
using ZensaRo.Application.Exceptions;
using ZensaRo.Application.Features.Auth.Login;
using ZensaRo.Application.Models;

namespace ZensaRo.Tests;

/// <summary>
/// The "api" collection shares one ApiFactory with StockTests, and xUnit runs the tests of one
/// collection one at a time. That matters here because the tray-host tests start and stop the
/// static RestApi and attach handlers to its static OnStateChange event.
/// </summary>
[Collection("api")]
public class StartTests(ApiFactory api)
{
    /// <summary>
    /// Only the user name varies between calls. Each case's outcome therefore depends on that name
    /// alone: the validator sees an empty one, and ThrowingLogin branches on "base".
    /// </summary>
    private static object Login(string user) => new { user_name = user, password = "p", company_id = 1, client_app_id = "MobilRaporlama" };

    [Fact]
    public async Task Start_ServesRootAndDocs_RefusesWithoutToken_LoginFailsCleanly()
    {
        var client = api.CreateClient();
        Assert.Equal("ZensaRo", await client.GetStringAsync("/"));
        Assert.Contains("\"openapi\"", await client.GetStringAsync("/swagger/v1/swagger.json"));
        // No Authorization header is sent, so the 401 must come from authentication before the
        // admin action runs.
        Assert.Equal(401, (int)(await client.GetAsync("/api/Admin/GetAdminPassword")).StatusCode);

        // With no SQL Server reachable, the login has to fail within 30 seconds rather than hang
        // on connection retries.
        var watch = Stopwatch.StartNew();
        var login = await client.PostAsJsonAsync("/Authentication/login", Login("u"));
        Assert.True(watch.Elapsed < TimeSpan.FromSeconds(30));
        Assert.False(login.IsSuccessStatusCode);
        // The failure has to come back as a body with an "errors" field. The second root request
        // shows the host still answers after the failed login.
        Assert.Contains("\"errors\"", await login.Content.ReadAsStringAsync());
        Assert.Equal("ZensaRo", await client.GetStringAsync("/"));
    }

    /// <summary>
    /// An empty name is refused by the validator with 403 before ThrowingLogin runs. "base" makes
    /// the handler throw GlobalException, which gives 400 with its own message. "other" throws
    /// InvalidOperationException, which gives 500 with a generic text. The last assertion checks
    /// that its message never reaches the body.
    /// </summary>
    [Theory]
    [InlineData("", 403, "Kullanıcı adı boş olamaz.")]
    [InlineData("base", 400, "refused here")]
    [InlineData("other", 500, "Unhandled Exception")]
    public async Task ExceptionHandler_AnswersByType_ValidatorRunsBeforeHandler(string user, int status, string error)
    {
        // WithWebHostBuilder builds a separate host. ConfigureTestServices runs after the app's
        // own registrations, so ThrowingLogin is the handler that MediatR resolves for
        // LoginRequest.
        var client = api.WithWebHostBuilder(b => b.ConfigureTestServices(s =>
            s.AddTransient<IRequestHandler<LoginRequest, Response<LoginResponse>>, ThrowingLogin>())).CreateClient();
        var answer = await client.PostAsJsonAsync("/Authentication/login", Login(user));
        var body = await answer.Content.ReadAsStringAsync();
        Assert.Equal(status, (int)answer.StatusCode);
        Assert.Contains(error, body);
        Assert.DoesNotContain("inner detail", body);
    }

    [Theory]
    [InlineData(false, false)]
    [InlineData(true, false)]
    [InlineData(true, true)]
    public async Task TrayHost_StartsOnItsPort_OverHttpHttpsAndHttpFallback(bool useSsl, bool badCertificate)
    {
        // Binding port 0 lets the OS choose a free loopback port. The listener is stopped at once
        // so RestApi can bind that port itself.
        var free = new TcpListener(IPAddress.Loopback, 0);
        free.Start();
        var port = ((IPEndPoint)free.LocalEndpoint).Port;
        free.Stop();
        // With badCertificate the file holds one byte, which is not a PFX. Otherwise it holds a
        // self-signed localhost certificate valid for one day, protected by "p", the same password
        // passed to StartAsync. Even with the bad file the host is still expected to reach
        // "Çalışıyor".
        var certificate = Path.GetTempFileName();
        using (var rsa = RSA.Create(2048))
            File.WriteAllBytes(certificate, badCertificate ? new byte[] { 1 } : new CertificateRequest("CN=localhost", rsa, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1)
                .CreateSelfSigned(DateTimeOffset.Now, DateTimeOffset.Now.AddDays(1)).Export(X509ContentType.Pfx, "p"));
        var state = new TaskCompletionSource<string>();
        // Only the two final states complete the task, and TrySetResult ignores any later event.
        // The await therefore sees the first final state, and any other state events are skipped.
        EventHandler<(string State, bool IsRunning)> seen = (_, s) => { if (s.State is "Çalışıyor" or "Başlatılamadı") state.TrySetResult(s.State); };
        RestApi.OnStateChange += seen;
        try
        {
            // StartAsync is not awaited. The test waits for the state event instead, and after 60
            // seconds WaitAsync throws, so a start that never reports fails rather than hangs.
            _ = RestApi.StartAsync(port, "", "", useSsl, useSsl ? certificate : "", "p");
            Assert.Equal("Çalışıyor", await state.Task.WaitAsync(TimeSpan.FromSeconds(60)));
        }
        finally
        {
            // The event is static, so the handler is removed to keep it from outliving the test.
            // StopAsync frees the port, and the temp file is deleted on every path.
            RestApi.OnStateChange -= seen;
            await RestApi.StopAsync();
            File.Delete(certificate);
        }
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public async Task Cors_HeadersReachARefusedCrossOriginCall_InBothHosts(bool tray)
    {
        // In the false case the in-memory test client is used. In the true case it is replaced
        // below by a plain HttpClient pointed at the real host on 127.0.0.1.
        var client = api.CreateClient();
        var state = new TaskCompletionSource<string>();
        EventHandler<(string State, bool IsRunning)> seen = (_, s) => { if (s.State is "Çalışıyor" or "Başlatılamadı") state.TrySetResult(s.State); };
        RestApi.OnStateChange += seen;
        try
        {
            if (tray)
            {
                var free = new TcpListener(IPAddress.Loopback, 0);
                free.Start();
                var port = ((IPEndPoint)free.LocalEndpoint).Port;
                free.Stop();
                _ = RestApi.StartAsync(port, "", "");
                Assert.Equal("Çalışıyor", await state.Task.WaitAsync(TimeSpan.FromSeconds(60)));
                client = new HttpClient { BaseAddress = new Uri($"http://127.0.0.1:{port}") };
            }
            var request = new HttpRequestMessage(HttpMethod.Get, "/api/Admin/GetAdminPassword");
            // The Origin header makes this a cross-origin call. The test requires exactly one
            // Access-Control-Allow-Origin value of "*" even though the call is refused with 401.
            request.Headers.Add("Origin", "http://192.168.1.20:8080");
            var answer = await client.SendAsync(request);
            Assert.Equal(401, (int)answer.StatusCode);
            Assert.Equal("*", Assert.Single(answer.Headers.GetValues("Access-Control-Allow-Origin")));
        }
        finally
        {
            RestApi.OnStateChange -= seen;
            await RestApi.StopAsync();
        }
    }

    [Fact]
    public async Task Cors_DefaultPolicyTakesOriginsFromItsOwnSetting_NotTheHostList()
    {
        // The two settings are given different values. The policy must allow the AllowedOrigins
        // entry, which shows the default CORS policy reads that setting. A null policy name asks
        // the provider for the default policy.
        var host = api.WithWebHostBuilder(b => b.UseSetting("AllowedHosts", "erp.example.com").UseSetting("AllowedOrigins", "https://erp.example.com:8443"));
        var policy = await host.Services.GetRequiredService<ICorsPolicyProvider>().GetPolicyAsync(new DefaultHttpContext(), null);
        Assert.True(policy!.IsOriginAllowed("https://erp.example.com:8443"));
    }

    private class ThrowingLogin : IRequestHandler<LoginRequest, Response<LoginResponse>>
    {
        /// <summary>
        /// Every call throws; the empty user name never gets here because the validator refuses it
        /// first.
        /// </summary>
        public Task<Response<LoginResponse>> Handle(LoginRequest request, CancellationToken ct)
            => throw (request.UserName == "base" ? new GlobalException("refused here") : new InvalidOperationException("inner detail"));
    }
}
