/*
 * Bank, cash box and currency jobs (JOBS 15-23) through the API with a minted admin token. With no
 * SQL Server each job must answer with the program's own failure quickly and keep the host serving;
 * the bank movement branches that the handler decides before the database are checked by message.
 */
using System.Diagnostics;
using System.Text;
using System.Text.Json;

namespace ZensaRo.Tests;

[Collection("api")]
public class MoneyTests(ApiFactory factory)
{
    private HttpClient Client(string role) => factory.ClientWithToken("admin", "01", role);

    // The reply envelope as (success, errors); the error handler may write other name casing.
    private static async Task<(bool Success, string?[] Errors)> Body(HttpResponseMessage response)
    {
        using var doc = JsonDocument.Parse(await response.Content.ReadAsStringAsync());
        var props = doc.RootElement.EnumerateObject().ToDictionary(p => p.Name.ToLowerInvariant(), p => p.Value.Clone());
        var errors = props["errors"].ValueKind == JsonValueKind.Array ? props["errors"].EnumerateArray().Select(e => e.GetString()).ToArray() : [];
        return (props["success"].GetBoolean(), errors);
    }

    [Theory]
    [InlineData("Banka", "api/Bank/GetBanks")] // 15 definitions
    [InlineData("Banka", "api/Bank/GetBankAccountsFullWithVadesiz?Vadesiz=true")] // 16 lookups
    [InlineData("Banka", "api/Bank/GetBankHEVTransactions?AccountId=1")] // 17 transactions
    [InlineData("Banka", "api/Bank/GetCheckBillList?OperationType=Portfoy&ChequeType=Cek")] // 18 cheques
    [InlineData("Kasa", "api/Case/GetCaseCode?ID=1")] // 19 cash boxes
    [InlineData("Kasa", "api/Case/GetCaseTransactionList")] // 20 cash movements
    [InlineData("Kasa", "api/Case/GetCaseGeneralStatusReport")] // 21 cash report
    [InlineData("Doviz", "api/Currency/GetCurrency")] // 22 currencies
    [InlineData("Doviz", "api/Currency/GetDailyRate?Tarih=2024-01-02")] // 23 daily rates
    public async Task Job_reaches_the_database_and_fails_cleanly_without_it(string role, string url)
    {
        var client = Client(role);
        var watch = Stopwatch.StartNew();
        var body = await Body(await client.GetAsync(url));
        Assert.True(watch.Elapsed < TimeSpan.FromSeconds(30));
        Assert.False(body.Success);
        Assert.NotEmpty(body.Errors);
        Assert.False((await Body(await Client("Banka").GetAsync("api/Bank/GetBanks"))).Success);
    }

    [Theory]
    [InlineData("{\"operation\":\"Kaydet\",\"amount\":5}", false, "Lütfen bir hesap seçiniz.")]
    [InlineData("{\"operation\":\"Kaydet\",\"account_id\":3,\"amount\":0}", false, "Tutar sıfır olamaz.")]
    [InlineData("{\"operation\":\"Sil\",\"id\":1,\"type2\":\"HEV\"}", false, "Banka Havale/EFT kayıtları sadece ilgili işlem sayfasından silinebilir.")]
    [InlineData("{\"operation\":\"Vazgec\"}", true, null)]
    public async Task Bank_movement_branches_decided_before_the_database(string json, bool success, string? error)
    {
        var response = await Client("Banka").PostAsync("api/Bank/BankTransactions", new StringContent(json, Encoding.UTF8, "application/json"));
        var body = await Body(response);
        Assert.Equal(success, body.Success);
        if (error != null) Assert.Contains(error, body.Errors);
    }
}
