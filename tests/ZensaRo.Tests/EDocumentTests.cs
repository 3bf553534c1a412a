/*
 * E-document jobs. EDM login, the inline-UBL send and the SOAP pass-through run end to end:
 * API -> EDM stand-in (stubs/EdmService, started in-process) -> API. Settings, counters and pending
 * invoices stop at the SQL Server seam; the rules the validators and handlers check run first.
 */
using System.Diagnostics;
using System.Net.Http.Headers;
using System.Net.Http.Json;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.Configuration;
using ZensaRo.Stubs.EdmService;

namespace ZensaRo.Tests;

[Collection("api")]
public class EDocumentTests(ApiFactory api)
{
    /// <summary>
    /// Route prefix of the e-document controller; every action name and query string is appended to
    /// it.
    /// </summary>
    private const string Api = "/api/EDocumentIntegration/";
    /// <summary>
    /// Uuid and Secret are fresh for each test run but static, so every test in the class sees the
    /// same values. InvoiceId is fixed, so the pass-through cases can look it up.
    /// </summary>
    private static readonly string InvoiceId = "ZRT2025000000001", Uuid = Guid.NewGuid().ToString(), Secret = Guid.NewGuid().ToString();
    /// <summary>
    /// xUnit builds a new class instance per test, so the one setup task is cached in a static
    /// field and awaited by all of them.
    /// </summary>
    private static Task<(HttpClient Client, string Session, JsonNode Auth, JsonNode Sent)>? _edm;

    private static string B64(string s) => Convert.ToBase64String(Encoding.UTF8.GetBytes(s));

    /// <summary>
    /// The body is parsed whatever the status code, so refusals are asserted on as well as
    /// successes.
    /// </summary>
    private static async Task<JsonNode> Post(HttpClient client, string action, object body)
        => JsonNode.Parse(await (await client.PostAsJsonAsync(Api + action, body)).Content.ReadAsStringAsync())!;

    // One stand-in and one API host pointed at it (Endpoints/Credentials in configuration, dispatch endpoint and the
    // SifreleAES-encrypted secret key in the legacy ini), one login and one send of each kind.
    private Task<(HttpClient Client, string Session, JsonNode Auth, JsonNode Sent)> Edm() => _edm ??= Task.Run(async () =>
    {
        // Port 0 lets the operating system pick a free port; the address actually bound is read
        // once StartAsync has returned.
        var stub = EdmServiceApp.Create(["--urls", "http://127.0.0.1:0"]);
        await stub.StartAsync();
        var url = stub.Urls.First();
        using var aes = Aes.Create();
        // The key is the SHA-256 of a fixed passphrase, which gives 32 bytes and so AES-256. The
        // round trip checked below holds only if the API derives its key the same way.
        aes.Key = SHA256.HashData("CHANGE_ME_EDM_SHARED_SECRET"u8);
        var ini = Path.Combine(Path.GetTempPath(), $"edm-{Guid.NewGuid():N}.ini");
        // SecretKey holds the base64 of the random 16-byte IV followed by the CBC ciphertext of
        // Secret. A unique temp file name keeps the ini out of reach of other runs.
        File.WriteAllText(ini, $"[EDM]\nEIrsaliyeEndpointAddress={url}/EIrsaliye\nSecretKey={Convert.ToBase64String([.. aes.IV, .. aes.EncryptCbc(Encoding.UTF8.GetBytes(Secret), aes.IV)])}\n");
        var client = api.WithWebHostBuilder(b => b.ConfigureAppConfiguration((_, c) => c.AddInMemoryCollection(new Dictionary<string, string?>
        {
            ["EDocumentIntegration:Endpoints:EInvoice"] = url + "/EFatura", ["EDocumentIntegration:Endpoints:EDispatch"] = url + "/EIrsaliye",
            ["EDocumentIntegration:Endpoints:EAdisyon"] = url + "/EAdisyon", ["EDocumentIntegration:Credentials:UserName"] = "edm",
            ["EDocumentIntegration:Credentials:Password"] = "edm", ["EDocumentIntegration:LegacyIni:FilePath"] = ini
        }))).CreateClient();
        // The token carries the EFatura role for user admin of company Firma.
        client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", api.Token("admin", "Firma", "EFatura"));
        var auth = await Post(client, "Authenticate", new { });
        // The e-invoice session returned here is reused by every later call that does not bring
        // its own session.
        var session = auth["data"]!["e_invoice_session_id"]!.GetValue<string>();
        // The UUID here is what the send must report back as parsed_uuid. The invoice ID and the
        // customer endpoint are what the list, check and alias cases look for later.
        var ubl = $"""<Invoice xmlns="urn:oasis:names:specification:ubl:schema:xsd:Invoice-2" xmlns:cac="urn:oasis:names:specification:ubl:schema:xsd:CommonAggregateComponents-2" xmlns:cbc="urn:oasis:names:specification:ubl:schema:xsd:CommonBasicComponents-2"><cbc:ProfileID>TEMELFATURA</cbc:ProfileID><cbc:ID>{InvoiceId}</cbc:ID><cbc:UUID>{Uuid}</cbc:UUID><cbc:IssueDate>2025-01-15</cbc:IssueDate><cac:AccountingCustomerParty><cac:Party><cbc:EndpointID>alici@zensaro.test</cbc:EndpointID><cac:PartyIdentification><cbc:ID schemeID="VKN">1234567890</cbc:ID></cac:PartyIdentification></cac:Party></cac:AccountingCustomerParty></Invoice>""";
        var sent = await Post(client, "SendInvoice", new { session_id = session, ubl_xml = ubl });
        await Post(client, "DespatchSend", new { session_id = session, despatch_id = "IRS2025000000001", despatch_uuid = Guid.NewGuid().ToString(),
            content_base64 = B64("<DespatchAdvice><IssueDate>2025-01-15</IssueDate></DespatchAdvice>") });
        await Post(client, "SendAdisyon", new { session_id = session, adisyon_id = "ADS2025000000001", content_base64 = B64("<Adisyon/>") });
        return (client, session, auth, sent);
    });

    [Fact]
    public async Task LoginAndInlineUblSend_ReachTheEdmStandIn()
    {
        // The first test to call Edm starts the setup; the others await the same task.
        var (client, session, auth, sent) = await Edm();
        Assert.False(string.IsNullOrWhiteSpace(session));
        Assert.NotNull(auth["data"]!["e_dispatch_session_id"]);
        var settings = JsonNode.Parse(await client.GetStringAsync(Api + "GetEDocumentSettings?kullanici=admin"))!["data"]!;
        // Settings must return the plain Secret, which shows the API decrypted the
        // IV-plus-ciphertext value from the ini.
        Assert.Equal(Secret, settings["secret_key"]!.GetValue<string>());
        Assert.True(sent["success"]!.GetValue<bool>(), sent.ToJsonString());
        Assert.Equal(Uuid, sent["data"]!["parsed_uuid"]!.GetValue<string>());
        Assert.True(sent["data"]!["send_invoice_accepted_by_uuid_rule"]!.GetValue<bool>());
    }

    [Theory]
    [InlineData("GetInvoiceList", """{"direction":"OUT","start_date":"2025-01-01","end_date":"2025-01-31"}""", "ZRT2025000000001")]
    [InlineData("GetInvoiceListNew", """{"id":"ZRT2025000000001"}""", "<ALIAS>urn:mail:alici@zensaro.test</ALIAS>")]
    [InlineData("CheckInvoiceNo", """{"invoice_id":"ZRT2025000000001"}""", "<EXISTS>Y</EXISTS>")]
    [InlineData("SendInvoiceCommercialResponse", """{"soap_action":"SendInvoiceResponseWithServerSign","status":"KABUL","invoice_ids":["ZRT2025000000001"]}""", "ACCEPTED - SUCCEED")]
    [InlineData("ArchiveInvoice", """{"archive_action":"ARCHIVE","invoice_id":"ZRT2025000000001"}""", "<ISARCHIVED>Y</ISARCHIVED>")]
    [InlineData("InvoiceCancel", """{"invoice_id":"ZRT2025000000001"}""", "Yalnizca e-Arsiv faturasi iptal edilebilir. ID=ZRT2025000000001")]
    [InlineData("GetBalance", "{}", "<USED_CREDIT>3</USED_CREDIT>")]
    [InlineData("GetDespatchList", """{"start_date":"2025-01-15"}""", "IRS2025000000001")]
    [InlineData("UserCheck", """{"vkn_or_tckn":"1234567890"}""", "<ALIAS>urn:mail:alici@zensaro.test</ALIAS>")]
    [InlineData("GetAdisyon", "{}", "ADS2025000000001")]
    [InlineData("GetBalance", """{"session_id":"stale"}""", "Gecersiz oturum")]
    public async Task SoapPassThrough_AnswersFromWhatTheStandInKeeps(string action, string body, string expected)
    {
        var (client, session, _, _) = await Edm();
        var json = JsonNode.Parse(body)!.AsObject();
        // TryAdd only fills in the login session where the case gives none, so the "stale" case
        // keeps its invalid session and expects the refusal.
        json.TryAdd("session_id", session);
        var answer = await Post(client, action, json);
        Assert.Contains(expected, answer.ToJsonString(new() { Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping }));
    }

    [Theory] // UTF-8 UBL saved with a byte order mark is read as XML and reaches the stand-in (stale session: nothing is stored)
    [InlineData("content_base64")]
    [InlineData("ubl_xml_base64")]
    public async Task SendInvoice_ReadsBase64UblWithAByteOrderMark(string field)
    {
        var (client, _, _, _) = await Edm();
        var uuid = Guid.NewGuid().ToString();
        var ubl = $"\uFEFF<Invoice><ID>ZRT2025000000009</ID><UUID>{uuid}</UUID></Invoice>";
        var answer = await Post(client, "SendInvoice", new Dictionary<string, string>
        {
            ["session_id"] = "stale", ["invoice_id"] = "ZRT2025000000009", ["invoice_uuid"] = uuid, ["receiver_vkn"] = "1234567890", ["receiver_alias"] = "urn:mail:alici@zensaro.test", [field] = B64(ubl)
        });
        Assert.Contains("Gecersiz oturum", answer.ToJsonString());
    }

    [Theory]
    [InlineData("GET", "GetCompanyProfile")]
    [InlineData("GET", "GetEDocumentSettings?kullanici=admin")]
    [InlineData("GET", "GetSettingsByUser?kullanici=admin")]
    [InlineData("GET", "ListGibCounter?SayacTipi=E-FATURA&Yil=2025")]
    [InlineData("DELETE", "DeleteGibCounter/5")]
    [InlineData("POST", "SaveGibCounterFromFile")]
    [InlineData("GET", "ListPendingInvoices")]
    [InlineData("GET", "GetPendingInvoiceLines?FaturaId=7")]
    [InlineData("POST", "PreviewPendingInvoice")]
    public async Task SettingsCountersAndPendingInvoices_ReachTheDatabaseSeamQuickly(string method, string path)
    {
        var client = api.ClientWithToken("admin", "Firma", "EFatura");
        var watch = Stopwatch.StartNew();
        // Only SaveGibCounterFromFile gets a multipart form, with a SayacTipi field and an
        // XsltFile file part. Every other case, GETs and the DELETE included, carries the JSON
        // body { fatura_id = 7 }.
        using var request = new HttpRequestMessage(new HttpMethod(method), Api + path)
        {
            Content = path == "SaveGibCounterFromFile"
                ? new MultipartFormDataContent { { new StringContent("E-FATURA"), "SayacTipi" }, { new ByteArrayContent(Encoding.UTF8.GetBytes("<xsl:stylesheet/>")), "XsltFile", "sablon.xslt" } }
                : JsonContent.Create(new { fatura_id = 7 })
        };
        var answer = await client.SendAsync(request);
        // The 30-second bound fails the test if a request hangs waiting on a database that is not
        // there.
        Assert.True(watch.Elapsed < TimeSpan.FromSeconds(30));
        // A success status is expected even though no database is reached.
        Assert.True(answer.IsSuccessStatusCode, await answer.Content.ReadAsStringAsync());
        // The root still answers afterwards, so the host is still serving after the request.
        Assert.Equal("ZensaRo", await client.GetStringAsync("/"));
    }

    /// <summary>
    /// The first case sends a lower-case description and still expects its message. In the date
    /// case, 31 January to 1 May runs past three months. With no start date given, an end date in
    /// 2000 is reported as earlier than the start.
    /// </summary>
    [Theory]
    [InlineData(Api + "ResolveConnectorStatus?connector_status_description=send%20-%20succeed", "Iletim basarili.")]
    [InlineData(Api + "ResolveConnectorStatus?connector_status_description=SEND%20-%20WAIT_X", "Poll onerilir.")]
    [InlineData(Api + "ResolveConnectorStatus", "'Connector Status Description' must not be empty.")]
    [InlineData(Api + "ListPendingInvoices?BaslangicTarihi=2025-01-31&BitisTarihi=2025-05-01", "Fatura tarih araligi 3 aydan fazla olamaz.")]
    [InlineData(Api + "ListPendingInvoices?BitisTarihi=2000-01-01", "bitis_tarihi, baslangic_tarihinden once olamaz.")]
    [InlineData(Api + "GetPendingInvoiceLines?FaturaId=0", "fatura_id gecerli bir deger olmalidir.")]
    public async Task StatusCatalogAndPendingInvoiceRules(string url, string expected)
        => Assert.Contains(expected, await (await api.ClientWithToken("admin", "Firma", "EFatura").GetAsync(url)).Content.ReadAsStringAsync());

    [Theory]
    [InlineData("/api/Setting/SaveEDocumentIntegrationSettings", "ABC", "u", "Bu surumde desteklenen entegrator yalnizca 'EDM' degeridir.")]
    [InlineData(Api + "SaveEDocumentSettings", "EDM", "", "EDM entegrasyonu icin EF_User zorunludur.")]
    public async Task EDocumentSettingsSave_RefusesBeforeTheDatabase(string url, string integrator, string user, string expected)
    {
        // Both actions take the same body. A non-EDM integrator and an empty ef_user must each be
        // refused by validation before any database call.
        var answer = await api.ClientWithToken("admin", "Firma", "EFatura").PostAsJsonAsync(url, new
        {
            ef_entegrator = integrator, ef_firma_kodu = "F", ef_user = user, ef_password = "p", default_e_invoice_series = "ZRT", default_e_archive_series = "ZRA"
        });
        Assert.Contains(expected, await answer.Content.ReadAsStringAsync());
    }
}
