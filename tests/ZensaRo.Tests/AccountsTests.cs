/*
 * Accounts, companies and general lookups (jobs 4-14, 38-41, 47, 69, 78): each job is called through
 * the API with an admin token; with no SQL Server each answers with the program's own error, quickly,
 * and the host keeps serving. Validator rules refuse bad input before any database call.
 */
using System.Diagnostics;
using System.Text;
using Newtonsoft.Json.Linq;

namespace ZensaRo.Tests;

[Collection("api")]
public class AccountsTests(ApiFactory api)
{
    private async Task<(int Status, JObject Body)> Call(string method, string url, string? json = null)
    {
        var client = api.ClientWithToken("admin", "FIRMA");
        var request = new HttpRequestMessage(new HttpMethod(method), url);
        if (json != null) request.Content = new StringContent(json, Encoding.UTF8, "application/json");
        var answer = await client.SendAsync(request);
        return ((int)answer.StatusCode, JObject.Parse(await answer.Content.ReadAsStringAsync()));
    }

    [Theory]
    [InlineData("POST", "/Authentication/login", "{\"user_name\":\"u\",\"password\":\"p\",\"company_id\":1,\"client_app_id\":\"FlapBulut\"}")]
    [InlineData("POST", "/Authentication/refresh-token", "{\"refresh_token\":\"x\",\"user_id\":1,\"company_id\":1}")]
    [InlineData("GET", "/api/Admin/GetAdminPassword", null)]
    [InlineData("POST", "/api/Authorization/GetAuthorization", "{\"user\":\"u\",\"company\":\"FIRMA\"}")]
    [InlineData("GET", "/api/Authorization/GetModuleLicence", null)]
    [InlineData("GET", "/api/Authorization/GetUserAuthorization?user=u&company=FIRMA&branch=1", null)]
    [InlineData("GET", "/api/Company/GetCompanyList", null)]
    [InlineData("POST", "/api/Company/ProvisionDatabase", "{\"company_code\":\"FIRMA\"}")]
    [InlineData("POST", "/api/Company/CreateCompany", "{\"sirket_kodu\":\"Firma_01\",\"sirket_adi\":\"Firma\"}")]
    [InlineData("GET", "/api/Company/GetBranchList?companyCode=FIRMA", null)]
    [InlineData("GET", "/api/UserManagement/GetUserList", null)]
    [InlineData("GET", "/api/User/GetRegisteredUser", null)]
    [InlineData("GET", "/api/General/GetGroupCodes?Type=Cari", null)]
    [InlineData("GET", "/api/General/GetCompany", null)]
    [InlineData("DELETE", "/api/General/DeleteSalesman", "{\"id\":5}")]
    [InlineData("GET", "/api/General/GetGeneralSettings", null)]
    [InlineData("GET", "/api/Parameter/GetParameter?Modul=Stok", null)]
    [InlineData("GET", "/api/Setting/GetAppointmentReceipt", null)]
    [InlineData("GET", "/api/Test/GetTest", null)]
    public async Task Job_ReachesDataLayer_AnswersOwnErrorQuickly(string method, string url, string? json)
    {
        var watch = Stopwatch.StartNew();
        var (status, body) = await Call(method, url, json);
        Assert.True(watch.Elapsed < TimeSpan.FromSeconds(30));
        Assert.False(status == 200 && (bool)body["success"]!, body.ToString());
        Assert.NotEmpty(body["errors"]!);
        Assert.Equal("ZensaRo", await api.CreateClient().GetStringAsync("/"));
    }

    [Fact]
    public async Task AuthorizationModules_ListsPermissionFlagsSorted_WithoutDatabase()
    {
        var (status, body) = await Call("GET", "/api/Authorization/GetAuthorizationModules");
        var modules = body["data"]!.Select(m => (string)m!).ToList();
        Assert.Equal(200, status);
        Assert.Contains("Plasiyer", modules);
        Assert.Contains("AyarlarGenelAyarlar", modules);
        Assert.DoesNotContain("Lisans", modules);
        Assert.Equal(modules.OrderBy(m => m, StringComparer.Ordinal), modules);
    }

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
        Assert.Equal(403, status);
        Assert.Contains(body["errors"]!, e => ((string)e!).Contains(message));
    }
}
