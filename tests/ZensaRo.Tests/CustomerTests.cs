/*
 * Customer jobs (JOBS rows 24-30, 77) through the API as joined: each reaches SQL Server, which is
 * absent here, and must come back quickly with the program's own error while the host keeps
 * running; the top-creditors paging rules refuse bad input before any database call.
 */
using System.Diagnostics;
using System.Net;
using System.Text;

namespace ZensaRo.Tests;

[Collection("api")]
public class CustomerTests
{
    readonly ApiFactory _f;
    public CustomerTests(ApiFactory f) => _f = f;

    static HttpRequestMessage Req(string method, string url, string? body) =>
        new(new HttpMethod(method), url) { Content = body == null ? null : new StringContent(body, Encoding.UTF8, "application/json") };

    [Theory]
    [InlineData("Cari", "GET", "api/Customer/GetCustomerWithCustomerID?Id=1", null)]                       // 24 card
    [InlineData("Cari", "DELETE", "api/Customer/DeleteCustomerPaymentNote", "{\"ID\":1}")]                   // 25 sub-records
    [InlineData("Cari", "GET", "api/Customer/GetCustomerBalanceProcedure?CariID=1", null)]                  // 26 balances
    [InlineData("Cari", "GET", "api/Customer/GetCustomerTransactionListForExcel?CustomerName=a", null)]     // 27 lists
    [InlineData("Cari", "POST", "api/Customer/CustomerTransactionSave", "{\"ID\":-1,\"SourceCustomerId\":1,\"DebitCredit\":\"B\",\"Amount\":10,\"TransactionDate\":\"2024-01-01\"}")] // 28
    [InlineData("Cari", "POST", "api/Customer/CreateCustomerTransfer", "{\"KaynakCari\":1,\"HedekCari\":2,\"BA\":\"B\",\"Tutar\":5,\"Tarih\":\"2024-01-01\"}")] // 29
    [InlineData("Cari", "GET", "api/Customer/TopCreditorsList?Page=1&PageSize=10", null)]                   // 30
    [InlineData("Stok", "GET", "api/Stock/GetCustomerWithCustomerID?Id=1", null)]                          // 77
    public async Task Job_reaches_the_database_and_answers_with_its_own_error(string role, string method, string url, string? body)
    {
        var client = _f.ClientWithToken("admin", "01", role);
        var sw = Stopwatch.StartNew();
        var res = await client.SendAsync(Req(method, url, body));
        var text = await res.Content.ReadAsStringAsync();
        Assert.True(sw.Elapsed < TimeSpan.FromSeconds(20), $"{url} took {sw.Elapsed}");
        Assert.NotEqual(HttpStatusCode.NotFound, res.StatusCode);
        Assert.NotEqual(HttpStatusCode.Forbidden, res.StatusCode);
        Assert.Contains("\"success\":false", text, StringComparison.OrdinalIgnoreCase);
        Assert.Equal(HttpStatusCode.Unauthorized, (await _f.CreateClient().GetAsync(url)).StatusCode); // host still up
    }

    [Theory]
    [InlineData("Page=-1&PageSize=10")]
    [InlineData("Page=1&PageSize=0")]
    [InlineData("Page=1&PageSize=1001")]
    public async Task TopCreditors_paging_rules_refuse_before_the_database(string query)
    {
        var res = await _f.ClientWithToken("admin", "01", "Cari").GetAsync("api/Customer/TopCreditorsList?" + query);
        Assert.Equal(HttpStatusCode.Forbidden, res.StatusCode); // ValidationException answer
    }
}
