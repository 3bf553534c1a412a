/*
 * Stock jobs (70-76) through the API up to the SQL Server seam, and what the mended handlers send.
 */
using System.Diagnostics;
using System.Net;
using System.Text;
using System.Text.Json;

namespace ZensaRo.Tests;

[Collection("api")]
public class StockTests(ApiFactory factory)
{
    private static async Task<JsonElement> Call(HttpClient client, string method, string url, string? body = null)
    {
        var msg = new HttpRequestMessage(new HttpMethod(method), "api/Stock/" + url);
        if (body != null) msg.Content = new StringContent(body, Encoding.UTF8, "application/json");
        var sw = Stopwatch.StartNew();
        var res = await client.SendAsync(msg);
        var text = await res.Content.ReadAsStringAsync();
        Assert.True(res.StatusCode == HttpStatusCode.OK, $"{url}: {(int)res.StatusCode} {text}");
        Assert.True(sw.Elapsed < TimeSpan.FromSeconds(20), $"{url} took {sw.Elapsed}");
        return JsonDocument.Parse(text).RootElement;
    }

    // The API writes snake_case names (is_success).
    private static JsonElement? Prop(JsonElement e, string name) => e.ValueKind != JsonValueKind.Object ? null :
        e.EnumerateObject().Where(p => string.Equals(p.Name.Replace("_", ""), name, StringComparison.OrdinalIgnoreCase)).Select(p => (JsonElement?)p.Value).FirstOrDefault();

    // No SQL Server here: each job reaches its procedure or repository and answers with its own failure.
    [Theory]
    [InlineData("DELETE", "DeleteStock", """{"ID":1}""")]                                  // 70
    [InlineData("GET", "GetStockList", null)]                                              // 71
    [InlineData("GET", "GetStockPrices?ID=1", null)]                                       // 72
    [InlineData("POST", "CreateWarehouses", """{"warehouse_code":1,"warehouse_name":"D"}""")] // 73
    [InlineData("POST", "StockCensusCancellation", """{"Date":"2024-01-02"}""")]           // 74
    [InlineData("GET", "GetStockTransactionReport", null)]                                 // 75
    [InlineData("DELETE", "DeleteServiceRecord", """{"ID":1}""")]                          // 76
    public async Task Job_stops_at_sql_server_with_own_error(string method, string url, string? body)
    {
        var r = await Call(factory.ClientWithToken("admin", "TESTCO", "Stok"), method, url, body);
        Assert.False(Prop(r, "success")!.Value.GetBoolean(), r.ToString());
        var errors = string.Join(" ", Prop(r, "errors")!.Value.EnumerateArray());
        Assert.NotEmpty(errors);
        Assert.DoesNotContain("Yetki", errors);
    }

    [Fact]
    public async Task Processed_census_cancellation_runs_its_own_handler()
    {
        var r = await Call(factory.ClientWithToken("admin", "TESTCO", "Stok"), "POST", "ProcessedStockCensusCancellation", """{"Date":"2024-01-02"}""");
        var data = Prop(r, "data")!.Value;
        Assert.False(Prop(data, "isSuccess")!.Value.GetBoolean());
        Assert.Null(Prop(data, "description"));
    }

    [Theory]
    [InlineData("GET", "GetStockSuppliers?ID=42", null, "p_StokTedarikcileriGetir", "ID")]
    [InlineData("POST", "CreateStockCode", """{"Type":42}""", "p_StokKoduOlustur", "TIP")]
    public async Task Handler_sends_the_requested_value(string method, string url, string? body, string proc, string key)
    {
        await MoneyTests.CallRecorded(factory, "Stok", method, "api/Stock/" + url, body);
        MoneyTests.AssertSent(proc, key, "42");
    }

    // A user named in the body does not replace the signed-in one in the deletion record.
    [Theory]
    [InlineData("DeleteStock", """{"ID":1,"delete_user":"ali"}""", "p_StokSil", "SilenKullanici")]
    [InlineData("DeleteStockCensus", """{"stock_taking_id":1,"delete_user":"ali"}""", "p_StokSayimSil", "Kullanici")]
    [InlineData("DeleteServiceRecord", """{"ID":1,"delete_user":"ali"}""", "p_StokSil", "SilenKullanici")]
    public async Task Delete_records_the_signed_in_user(string url, string body, string proc, string key)
    {
        await MoneyTests.CallRecorded(factory, "Stok", "DELETE", "api/Stock/" + url, body);
        MoneyTests.AssertSent(proc, key, "admin");
    }

    // A case transfer sent without a group id is saved under a new one, not the empty id.
    [Fact]
    public async Task Case_transfer_without_guid_gets_a_new_group_id()
    {
        await MoneyTests.CallRecorded(factory, "Kasa", "POST", "api/Test/CreateCaseTransferMovements",
            """{"from_case_id":1,"to_case_id":2,"transaction_date":"2024-01-02","amount":5,"movement_type":"C","created_by":"admin"}""");
        MoneyTests.AssertSent("p_KasaHareketiKaydet", null, null);
        Assert.DoesNotContain(CustomerTests.SpRecorder.Calls, c => c.Proc == "p_KasaHareketiKaydet"
            && Equals(((System.Collections.IDictionary)c.Args!)["GuidID"], Guid.Empty.ToString()));
    }
}
