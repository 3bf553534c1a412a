/*
 * Accounts, companies and general lookups: each job is called through
 * the API with an admin token; with no SQL Server each answers with the program's own error, quickly,
 * and the host keeps serving; jobs on stored procedures are checked for the procedure and parameters
 * reaching the real repository. Validator rules refuse bad input before any database call.
 */
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Reflection;
using System.Text;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.TestHost;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json.Linq;
using Microsoft.Extensions.Configuration;
using ZensaRo.Application.Features.Settings.GeneralSettings;
using ZensaRo.Application.Features.Settings.GeneralSettingsSave;
using ZensaRo.Application.Models.Authority.Dtos;
using ZensaRo.Application.Services;
using ZensaRo.Domain.Entities.Flap;
using ZensaRo.Domain.Entities.Settings;
using ZensaRo.Domain.Interfaces;
using ZensaRo.Domain.Repositories;
using ZensaRo.Persistence.Common;

namespace ZensaRo.Tests;

/// <summary>
/// The "api" collection makes xUnit run these tests one at a time, together with other classes
/// tagged the same way. This keeps the static Sent queue and the cached recording client from being
/// filled by two tests at once.
/// </summary>
[Collection("api")]
public class AccountsTests(ApiFactory api)
{
    /// <summary>
    /// Each entry reads "procedure k=v,k=v", as Recorder writes it. The queue is static because
    /// DispatchProxy builds the Recorder instance itself, so a test can only read what it noted
    /// through shared state.
    /// </summary>
    private static readonly ConcurrentQueue<string> Sent = new();
    /// <summary>
    /// Built on first use by Job_SendsItsProcedureAndParameters and reused by every later row, so
    /// the host with the swapped repository is built once rather than once per InlineData row.
    /// </summary>
    private static HttpClient? recording;

    /// <summary>Hands every call on to the real repository and notes "procedure k=v,...".</summary>
    public class Recorder : DispatchProxy
    {
        /// <summary>
        /// Set straight after DispatchProxy.Create and before any call goes through the proxy,
        /// since every invocation forwards to it.
        /// </summary>
        public object Inner = null!;
        protected override object? Invoke(MethodInfo? method, object?[]? args)
        {
            // A call is noted only when its first argument is a string, taken as the procedure
            // name. Parameters are written only when the second argument is an IDictionary<string,
            // object>. For example, ("p_PlasiyerlerSil", {ID:5}) gives "p_PlasiyerlerSil ID=5",
            // while a call with no dictionary gives "p_Kullanicilar " with a trailing space, which
            // is why some expected prefixes end in a space.
            if (args is [string proc, ..]) Sent.Enqueue(proc + " " + (args.Length > 1 && args[1] is IDictionary<string, object> d ? string.Join(",", d.Select(p => $"{p.Key}={p.Value}")) : ""));
            // Whatever the real repository returns goes back to the handler, so the job goes on
            // exactly as far as it would without the proxy.
            return method!.Invoke(Inner, args);
        }
    }

    /// <summary>
    /// Sends one request with an admin token for company "FIRMA" and parses the body as a JSON
    /// object. A body that is not a JSON object makes JObject.Parse throw and fails the test. When
    /// no client is passed, a fresh one comes from the factory.
    /// </summary>
    private async Task<(int Status, JObject Body)> Call(string method, string url, string? json = null, HttpClient? client = null)
    {
        client ??= api.CreateClient();
        // Setting DefaultRequestHeaders on a passed-in client changes it for all of that client's
        // later requests too; for the shared recording client the value is the same every time.
        client.DefaultRequestHeaders.Authorization = new("Bearer", api.Token("admin", "FIRMA"));
        var request = new HttpRequestMessage(new HttpMethod(method), url);
        if (json != null) request.Content = new StringContent(json, Encoding.UTF8, "application/json");
        var answer = await client.SendAsync(request);
        return ((int)answer.StatusCode, JObject.Parse(await answer.Content.ReadAsStringAsync()));
    }

    /// <summary>
    /// A row passes when the answer is not a 200 with success true, its errors array is non-empty,
    /// it arrives within 30 seconds, and the host still serves "/" afterwards.
    /// </summary>
    [Theory]
    [InlineData("POST", "/Authentication/login", "{\"user_name\":\"u\",\"password\":\"p\",\"company_id\":1,\"client_app_id\":\"FlapBulut\"}")]
    [InlineData("POST", "/Authentication/refresh-token", "{\"refresh_token\":\"x\",\"user_id\":1,\"company_id\":1}")]
    [InlineData("GET", "/api/Admin/GetAdminPassword", null)]
    [InlineData("GET", "/api/Authorization/GetModuleLicence", null)]
    [InlineData("GET", "/api/Authorization/GetUserAuthorization?user=u&company=FIRMA&branch=1", null)]
    [InlineData("GET", "/api/Company/GetCompanyList", null)]
    [InlineData("POST", "/api/Company/ProvisionDatabase", "{\"company_code\":\"FIRMA\"}")]
    [InlineData("POST", "/api/Company/CreateCompany", "{\"sirket_kodu\":\"Firma_01\",\"sirket_adi\":\"Firma\"}")]
    [InlineData("GET", "/api/Company/GetBranchList?companyCode=FIRMA", null)]
    [InlineData("GET", "/api/UserManagement/GetUserList", null)]
    [InlineData("GET", "/api/General/GetCompany", null)]
    [InlineData("GET", "/api/General/GetGeneralSettings", null)]
    [InlineData("POST", "/api/Setting/SaveEDocumentIntegrationSettings", "{\"ef_entegrator\":\"EDM\",\"ef_firma_kodu\":\"F\",\"ef_user\":\"u\",\"ef_password\":\"p\",\"default_e_invoice_series\":\"ZRT\",\"default_e_archive_series\":\"ZRA\"}")]
    public async Task Job_ReachesDataLayer_AnswersOwnErrorQuickly(string method, string url, string? json)
    {
        var watch = Stopwatch.StartNew();
        var (status, body) = await Call(method, url, json);
        // The 30-second bound fails a job that hangs instead of giving up.
        Assert.True(watch.Elapsed < TimeSpan.FromSeconds(30));
        // Passes for any non-200 status, or for a 200 whose success flag is false; the body is
        // shown when it fails.
        Assert.False(status == 200 && (bool)body["success"]!, body.ToString());
        Assert.NotEmpty(body["errors"]!);
        // A new client asks the root after the failure to show that the host kept serving.
        Assert.Equal("ZensaRo", await api.CreateClient().GetStringAsync("/"));
    }

    /// <summary>
    /// Each expected value is a prefix of one Recorder entry: the procedure, a space, then the
    /// parameters in the dictionary's order. The GetPermissionList row sends no body, so its
    /// "Kullanici=admin" comes from the token's user.
    /// </summary>
    [Theory]
    [InlineData("POST", "/api/Authorization/GetAuthorization", "{\"user\":\"u\",\"company\":\"FIRMA\"}", "p_YetkiGetir Kullanici=u,Sirket=FIRMA")]
    [InlineData("GET", "/api/Authorization/GetPermissionList", null, "p_YetkiGetir Kullanici=admin,Sirket=FIRMA")]
    [InlineData("GET", "/api/User/GetRegisteredUser", null, "p_Kullanicilar ")]
    [InlineData("GET", "/api/User/GetRegisteredUserFat", null, "p_fat_Kullanicilar ")]
    [InlineData("GET", "/api/General/GetGroupCodes?Type=Cari", null, "p_GrupKodlariGetir Tur=Cari")]
    [InlineData("POST", "/api/General/CreateSalesman", "{\"salesman_code\":\"P1\",\"salesman_name\":\"Ali\"}", "p_PlasiyerKontrol ID=-1,PlasiyerKod=P1")]
    [InlineData("DELETE", "/api/General/DeleteSalesman", "{\"id\":5}", "p_PlasiyerlerSil ID=5")]
    [InlineData("GET", "/api/General/GetGeneralSettings", null, "p_ServisFisDurumulariGetir ")]
    [InlineData("GET", "/api/Language/GetCase?Module=Stok", null, "p_DilGetir Modul=Stok")]
    [InlineData("GET", "/api/Parameter/GetParameter?Modul=Stok", null, "p_StokParametreleri Modul=Stok")]
    [InlineData("GET", "/api/Salesman/GetSalesman", null, "p_Plasiyerler ")]
    [InlineData("GET", "/api/Setting/GetReceiptStatuses", null, "p_ServisFisDurumulariGetir ")]
    [InlineData("GET", "/api/Setting/GetAppointmentReceipt", null, "p_ServisFisDurumulariGetir ")]
    [InlineData("GET", "/api/Test/GetTest", null, "p_BankalariGetir ")]
    public async Task Job_SendsItsProcedureAndParameters(string method, string url, string? json, string expected)
    {
        // The override adds a scoped IStoredProcedureRepository after the host's own registration,
        // and the container hands out the last registration, so handlers get the proxy.
        recording ??= api.WithWebHostBuilder(b => b.ConfigureTestServices(s => s.AddScoped(sp =>
        {
            var proxy = DispatchProxy.Create<IStoredProcedureRepository, Recorder>();
            ((Recorder)(object)proxy).Inner = ActivatorUtilities.CreateInstance<StoredProcedureRepository>(sp);
            return proxy;
        }))).CreateClient();
        // Cleared so that entries from an earlier row cannot satisfy this row's check.
        Sent.Clear();
        var watch = Stopwatch.StartNew();
        await Call(method, url, json, recording);
        Assert.True(watch.Elapsed < TimeSpan.FromSeconds(30));
        // Only one noted call has to start with the expected text; other procedures may come
        // before or after it, and the job's own answer is not checked.
        Assert.Contains(Sent, c => c.StartsWith(expected));
    }

    [Fact]
    public async Task AuthorizationModules_ListsPermissionFlagsSorted_WithoutDatabase()
    {
        // This job answers without the database, so it is expected to succeed with a 200.
        var (status, body) = await Call("GET", "/api/Authorization/GetAuthorizationModules");
        var modules = body["data"]!.Select(m => (string)m!).ToList();
        Assert.Equal(200, status);
        Assert.Contains("Plasiyer", modules);
        Assert.Contains("AyarlarGenelAyarlar", modules);
        Assert.DoesNotContain("Lisans", modules);
        // Compares the list with its own Order() result, so the answer must already be sorted as
        // the default string comparer sorts it.
        Assert.Equal(modules.Order(), modules);
    }

    /// <summary>
    /// Every row must be refused with a 403 and an error containing the given text. The
    /// last-but-one row shows that "ali" and "ALI" count as the same user.
    /// </summary>
    [Theory]
    [InlineData("POST", "/Authentication/login", "{\"user_name\":\"u\",\"password\":\"p\",\"company_id\":1,\"client_app_id\":\"Baska\"}", "Geçersiz istemci uygulama kodu")]
    [InlineData("POST", "/api/Company/CreateCompany", "{\"sirket_kodu\":\"1Firma\",\"sirket_adi\":\"F\"}", "yalnızca harf, rakam ve alt çizgi")]
    [InlineData("POST", "/api/Company/CreateCompany", "{\"sirket_kodu\":\"Firma-01\",\"sirket_adi\":\"F\"}", "yalnızca harf, rakam ve alt çizgi")]
    [InlineData("PUT", "/api/Company/UpdateCompany", "{\"id\":0,\"sirket_kodu\":\"A\",\"sirket_adi\":\"F\"}", "Geçerli bir şirket seçilmelidir.")]
    [InlineData("GET", "/api/Company/GetCompany?id=0", null, "Geçerli bir şirket seçilmelidir.")]
    [InlineData("DELETE", "/api/Company/DeleteBranch?companyCode=A&subelerId=0", null, "Geçerli bir şube seçilmelidir.")]
    [InlineData("POST", "/api/UserManagement/CreateUser", "{\"adi\":\"A\",\"kullanici_adi\":\"admin\"}", "'admin' kullanıcı adı ayrılmıştır.")]
    [InlineData("POST", "/api/UserManagement/CreateUser", "{\"adi\":\"\",\"kullanici_adi\":\"ali\"}", "Ad girmek zorunludur.")]
    [InlineData("POST", "/api/Authorization/SaveUserAuthorization", "{\"user\":\"admin\",\"company\":\"A\",\"branch\":\"1\",\"permissions\":{}}", "'admin' kullanıcısının yetkileri değiştirilemez.")]
    [InlineData("POST", "/api/Authorization/CopyUserAuthorization", "{\"source_user\":\"ali\",\"target_user\":\"ALI\",\"company\":\"A\",\"branch\":\"1\"}", "Kaynak ve hedef kullanıcı aynı olamaz.")]
    [InlineData("POST", "/api/Admin/ChangeAdminPassword", "{\"new_password\":\"\"}", "Yeni parola boş olamaz.")]
    public async Task Validator_RefusesBeforeDatabase(string method, string url, string? json, string message)
    {
        var (status, body) = await Call(method, url, json);
        // 403 is the status these tests expect when a validation rule refuses the request.
        Assert.Equal(403, status);
        Assert.Contains(body["errors"]!, e => ((string)e!).Contains(message));
    }

    /// <summary>Stands where the settings store reaches SQL Server: notes each call and answers false, as the store does when the server fails it.</summary>
    public class SettingsStore : DispatchProxy
    {
        /// <summary>
        /// Names of the interface methods called, in order; the count shows whether the handler got
        /// as far as the store.
        /// </summary>
        public readonly List<string> Calls = new();
        protected override object? Invoke(MethodInfo? method, object?[]? args)
        {
            Calls.Add(method!.Name);
            // Answers a finished Task<bool> holding false, whatever method was called.
            return Task.FromResult(false);
        }
    }

    // Saving the general settings: only a user with the general-settings right reaches the settings store,
    // and a store that could not save is reported as a failure.
    [Theory]
    [InlineData(false, "Yetki kısıtlı", 0)]
    [InlineData(true, "Genel ayarlar kaydedilemedi.", 1)]
    public async Task GeneralSettingsSave_NeedsGeneralSettingsRight_AndReportsAStoreThatCouldNotSave(bool right, string error, int storeCalls)
    {
        // Only AyarlarGenelAyarlar is set. With it false the handler must stop at "Yetki kısıtlı"
        // with zero store calls; with it true it must make exactly one store call and report the
        // save failure.
        var permission = new UserPermissionService();
        permission.SetUserPermissionDto(new UserPermissionDto { AyarlarGenelAyarlar = right });
        var store = DispatchProxy.Create<IGeneralRepository, SettingsStore>();
        // The handler is built directly, with null! for its first and last dependencies. The path
        // under test does not use them; if a change makes it do so, the test throws instead of
        // passing.
        var res = await new GeneralSettingsSaveRequestHandler(null!, permission, store, new HttpContextAccessor { HttpContext = new DefaultHttpContext() }, null!)
            .Handle(new GeneralSettingsSaveRequest { allSettingsDto = new AllSettingsDto(), EF_Entegrator = "EDM", EF_ServisAdresi = "", EF_FirmaKodu = "F", EF_User = "u", EF_Password = "p" }, default);
        Assert.False(res.Success);
        Assert.Contains(res.Errors, e => e.Contains(error));
        // A count of 1 also shows that nothing was retried after the store answered false.
        Assert.Equal(storeCalls, ((SettingsStore)(object)store).Calls.Count);
    }

    /// <summary>Serves the stored parameter rows it is given and an empty answer to every other read.</summary>
    public class StoredParameters : DispatchProxy
    {
        /// <summary>
        /// Returned only for GetByAllParameterAsync.
        /// </summary>
        public List<Parametreler> Rows = new();
        protected override object? Invoke(MethodInfo? method, object?[]? args)
        {
            // T is taken from the method's Task<T> return type.
            var type = method!.ReturnType.GetGenericArguments()[0];
            // Every other read gets a newly built T, so the handler sees an empty answer rather
            // than null.
            var answer = method.Name == "GetByAllParameterAsync" ? Rows : Activator.CreateInstance(type);
            // Task.FromResult<T> is made by reflection because the proxy must return exactly the
            // Task<T> the interface declares.
            return typeof(Task).GetMethod(nameof(Task.FromResult))!.MakeGenericMethod(type).Invoke(null, [answer]);
        }
    }

    // Reading the general settings: the cheque/note decimals and price decimals come back each in its own field,
    // as the settings save writes them back.
    [Fact]
    public async Task GeneralSettings_ChequeNoteDecimalsAndPriceDecimals_EachInItsOwnField()
    {
        // Two CekSenet rows: Ondalik "2" and OndalikFiyat "4". The stored-procedure repository is
        // a StoredParameters proxy too, so its reads come back empty, and the configuration is
        // empty.
        var store = DispatchProxy.Create<IGeneralRepository, StoredParameters>();
        ((StoredParameters)(object)store).Rows.AddRange([
            new Parametreler { Modul = "CekSenet", ParametreAdi = "Ondalik", Deger = "2" },
            new Parametreler { Modul = "CekSenet", ParametreAdi = "OndalikFiyat", Deger = "4" }]);
        var res = await new GeneralSettingsRequestHandler(DispatchProxy.Create<IStoredProcedureRepository, StoredParameters>(), new UserPermissionService(), store,
                new ConfigurationBuilder().Build(), new HttpContextAccessor { HttpContext = new DefaultHttpContext() }, null!)
            .Handle(new GeneralSettingsRequest(), default);
        Assert.True(res.Success, string.Join(" ", res.Errors ?? []));
        var checkNote = Assert.Single(res.Data.Data.CheckNotes);
        // "2" must land in DecimalValue and "4" in DecimalPrice; swapping the fields fails the
        // check.
        Assert.Equal(("2", "4"), (checkNote.DecimalValue, checkNote.DecimalPrice));
    }
}
