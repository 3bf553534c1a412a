/*
 * Stock jobs through the API up to the SQL Server seam, and what the handlers send.
 * Where a job's answer depends on what the database gives back, CustomerTests.Fake answers the
 * procedures and StockFake the stock repository.
 */
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Net;
using System.Reflection;
using System.Text;
using System.Text.Json;
using Microsoft.AspNetCore.TestHost;
using Microsoft.Extensions.DependencyInjection;
using ZensaRo.Domain.Entities.Stock;
using ZensaRo.Domain.Interfaces;
using ZensaRo.Domain.Repositories;

namespace ZensaRo.Tests;

/// <summary>
/// Tests in this collection do not run in parallel. This keeps the static Rows, Answers and Calls
/// set up by one test from being changed by another test of the collection mid-run.
/// </summary>
[Collection("api")]
public class StockTests(ApiFactory factory)
{
    /// <summary>
    /// Call prefixes "api/Stock/" and attaches a UTF-8 JSON body only when one is given. It
    /// requires HTTP 200 even for jobs that fail, since failure is read from the body's success
    /// flag. It also requires a reply within 20 seconds. The URL, status and body go into the
    /// failure message.
    /// </summary>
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
    [InlineData("DELETE", "DeleteStock", """{"ID":1}""")]
    [InlineData("GET", "GetStockList", null)]
    [InlineData("GET", "GetStockPrices?ID=1", null)]
    [InlineData("POST", "CreateWarehouses", """{"warehouse_code":1,"warehouse_name":"D"}""")]
    [InlineData("POST", "StockCensusCancellation", """{"Date":"2024-01-02"}""")]
    [InlineData("GET", "GetStockTransactionReport", null)]
    [InlineData("DELETE", "DeleteServiceRecord", """{"ID":1}""")]
    public async Task Job_stops_at_sql_server_with_own_error(string method, string url, string? body)
    {
        // Every case signs in with the same token values; only the verb, route and body change.
        var r = await Call(factory.ClientWithToken("admin", "TESTCO", "Stok"), method, url, body);
        // The job must report failure with some error text, and that text must not contain
        // "Yetki". r.ToString() puts the whole answer into the failure message.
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
        // Prop returns null only when no property matches. A property written as JSON null still
        // yields a JsonElement of kind Null, so this passes only if description is absent from
        // data.
        Assert.Null(Prop(data, "description"));
    }

    [Theory]
    [InlineData("GET", "GetStockSuppliers?ID=42", null, "p_StokTedarikcileriGetir", "ID")]
    [InlineData("POST", "CreateStockCode", """{"Type":42}""", "p_StokKoduOlustur", "TIP")]
    public async Task Handler_sends_the_requested_value(string method, string url, string? body, string proc, string key)
    {
        // Both cases send 42 in a different place, ID in the query and Type in the body. Finding
        // "42" under ID or TIP ties that parameter to the request field.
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
        // Each body names "ali" as delete_user, but "admin", the user in the token, is expected in
        // the procedure's parameter.
        await MoneyTests.CallRecorded(factory, "Stok", "DELETE", "api/Stock/" + url, body);
        MoneyTests.AssertSent(proc, key, "admin");
    }

    // A case transfer sent without a group id is saved under a new one, not the empty id.
    [Fact]
    public async Task Case_transfer_without_guid_gets_a_new_group_id()
    {
        CustomerTests.Fake.Rows.Clear();
        // The save procedure is given an answer of 11 so the transfer can succeed. The body
        // carries no group id at all.
        CustomerTests.Fake.Rows["p_KasaHareketiKaydet"] = new() { [""] = 11m };
        var text = await CustomerTests.Fake.Call(factory, "POST", "Test/CreateCaseTransferMovements",
            """{"from_case_id":1,"to_case_id":2,"transaction_date":"2024-01-02","amount":5,"movement_type":"C","created_by":"admin"}""");
        Assert.Matches("\"success\":\\s*true", text);
        // Guid.Empty.ToString() is the all-zero text form, so its absence shows the saved group id
        // is not the default.
        Assert.DoesNotContain(Guid.Empty.ToString(), text);
    }

    // Stands in for the stock repository: Answers[method] is what a call gives (otherwise null or 0),
    // and Calls keeps every call with its arguments.
    public class StockFake : DispatchProxy
    {
        /// <summary>
        /// Answers are keyed by method name alone, so overloads share one answer. The dictionary is
        /// static and never cleared here, so an answer stays for later tests until it is
        /// overwritten.
        /// </summary>
        public static readonly Dictionary<string, object?> Answers = new();
        /// <summary>
        /// Calls is a concurrent queue because repository calls can arrive from request threads.
        /// Tests that read it clear it first.
        /// </summary>
        public static readonly ConcurrentQueue<(string Method, object?[] Args)> Calls = new();
        /// <summary>
        /// The client is built on the first Call and reused afterwards. Later calls reuse that host
        /// and only take tokens from the api argument.
        /// </summary>
        static HttpClient? client;
        /// <summary>
        /// The result is wrapped to match a Task&lt;T&gt; return. A Task&lt;int&gt; with no answer
        /// yields Task.FromResult(0). A Task&lt;List&lt;X&gt;&gt; with no answer yields a null
        /// result. A plain Task has no generic argument and gets Task.CompletedTask.
        /// </summary>
        protected override object? Invoke(MethodInfo? method, object?[]? args)
        {
            Calls.Enqueue((method!.Name, args ?? []));
            var type = method.ReturnType.GetGenericArguments().FirstOrDefault();
            if (type == null) return Task.CompletedTask;
            var value = Answers.GetValueOrDefault(method.Name) ?? (type.IsValueType ? Activator.CreateInstance(type) : null);
            return typeof(Task).GetMethod(nameof(Task.FromResult))!.MakeGenericMethod(type).Invoke(null, [value]);
        }

        public static async Task<string> Call(ApiFactory api, string method, string action, string? json)
        {
            // Each request scope gets a new proxy, but all proxies read and write the same static
            // state.
            client ??= api.WithWebHostBuilder(b => b.ConfigureTestServices(s => s
                .AddScoped(_ => Create<IStoredProcedureRepository, CustomerTests.Fake>()).AddScoped(_ => Create<IStockRepository, StockFake>()))).CreateClient();
            var request = new HttpRequestMessage(new HttpMethod(method), "api/Stock/" + action) { Content = json == null ? null : new StringContent(json, Encoding.UTF8, "application/json") };
            request.Headers.Authorization = new("Bearer", api.Token("admin", "01", "Stok"));
            return await (await client.SendAsync(request)).Content.ReadAsStringAsync();
        }
    }

    // A failed write inside the save's transaction fails the save and commits nothing.
    [Theory]
    [InlineData("CreateStock", """{"stock_id":-1,"stock_name":"S","stock_code":"K1","st_unit_info":[{"unit_code":"AD","barcode":"B1"}],"st_purchase_price_info":[],"st_sales_price_info":[],"st_supplier_info":[]}""", "p_StokBirimKaydet")]
    [InlineData("StockTransactionSave", """{"stock_transaction_id":-1,"stock_id":7,"gc":"G","quantity":1,"stock_series_list":[{"serial_number":"S1","quantity":1}]}""", "p_fat_StokSeriKaydet")]
    [InlineData("WarehouseTransferProcessing", """{"stock_transaction_lists":[{"stock_id":"7","quantity":1,"stock_series_lists":[{"serial_number":"S1","quantity":1}]}]}""", "p_fat_StokSeriKaydet")]
    [InlineData("WarehouseTransferProcessing", """{"stock_transaction_lists":[{"stock_id":"7","quantity":1,"stock_series_lists":[{"serial_number":"S1","deleted":true}]}]}""", "p_StokSeriSil")]
    [InlineData("ResetUncountedStocks", """{"warehouse_id":1,"start_date":"2024-01-02","end_date":"2024-01-02"}""", "p_StokHareketiKaydet")]
    public async Task A_failed_write_fails_the_save_and_commits_nothing(string action, string body, string failing)
    {
        var rows = CustomerTests.Fake.Rows;
        rows.Clear();
        rows["p_StokKaydet"] = new() { [""] = 5m };
        rows["p_StokGetir"] = new() { ["StokKod"] = "K1" };
        rows["p_StokHareketiKaydet"] = new() { [""] = 11m };
        rows["p_fat_FaturaKaydet"] = new() { [""] = 9m };
        rows["p_dt_StokHareketiKaydet"] = new() { [""] = 11m };
        // Every write the save can reach has an answer except the one named by the case, which is
        // given null so that write fails. The fourth case differs from the third only by
        // deleted:true, which moves the failure to p_StokSeriSil.
        rows[failing] = null;
        StockFake.Answers["GetByStockIdAsync"] = new List<vw_StoklarListesi> { new() { Durumu = true, Silindi = false, StokKilitle = false } };
        StockFake.Answers["GetWarehouseBasedCountListV2"] = new GetSayilmayanStoklarListesiResponseV2 { SayilmayanStoklarListesi = [new() { StokID = 7, Bakiye = 3 }] };
        // Resetting to null makes the final Assert.False meaningful. Assert.False fails on null,
        // so the save must actually set Committed to false, not just leave it untouched.
        CustomerTests.Fake.Committed = null;
        var text = await StockFake.Call(factory, "POST", action, body);
        Assert.Matches("\"success\":\\s*false", text);
        Assert.False(CustomerTests.Fake.Committed);
    }

    // The list's paging totals count the stocks its filters select, not every stock card.
    [Fact]
    public async Task Stock_list_counts_the_filtered_stocks()
    {
        CustomerTests.Fake.Rows.Clear();
        // The procedure gives one filtered row while the repository's view gives three stocks.
        // With PageSize=1, counting the filtered rows gives totalCount 1 and totalPages 1, while
        // counting the view would give 3 and 3.
        CustomerTests.Fake.Rows["p_StokListesi_StokListele"] = new() { ["StokID"] = 7 };
        StockFake.Answers["GetLatestPricesByStockIdsAsync"] = new Dictionary<int, StockLatestPrices>();
        StockFake.Answers["GetByvw_StoklarAsync"] = new List<vw_Stoklar> { new(), new(), new() };
        // This test builds its own client rather than using StockFake.Call. That lets it also
        // register CustomerTests.Fake as IGeneralRepository.
        var client = factory.WithWebHostBuilder(b => b.ConfigureTestServices(s => s.AddScoped(_ => DispatchProxy.Create<IStoredProcedureRepository, CustomerTests.Fake>())
            .AddScoped(_ => DispatchProxy.Create<IStockRepository, StockFake>()).AddScoped(_ => DispatchProxy.Create<IGeneralRepository, CustomerTests.Fake>()))).CreateClient();
        client.DefaultRequestHeaders.Authorization = new("Bearer", factory.Token("admin", "01", "Stok"));
        var data = Prop(await Call(client, "GET", "GetStockList?Name=abc&PageSize=1"), "data")!.Value;
        Assert.Equal(1, Prop(data, "totalCount")!.Value.GetInt32());
        Assert.Equal(1, Prop(data, "totalPages")!.Value.GetInt32());
    }

    // The price list's paging totals count the stocks its filters select, not every price row.
    [Fact]
    public async Task Stock_price_list_counts_the_filtered_stocks()
    {
        CustomerTests.Fake.Rows.Clear();
        CustomerTests.Fake.Rows["p_StokFiyatListesi"] = new() { ["StokID"] = 7 };
        // There are three price rows against one filtered stock row. With PageSize=1 the expected
        // 1 and 1 match the filtered count, while counting the price rows would give 3 and 3.
        StockFake.Answers["GetByStokFiyatlarAsync"] = new List<ZensaRo.Application.Models.Stock.Entity.StokFiyatlar> { new() { StokID = 1 }, new() { StokID = 2 }, new() { StokID = 3 } };
        var data = Prop(JsonDocument.Parse(await StockFake.Call(factory, "GET", "GetStockPriceList?StockCode=abc&PageSize=1", null)).RootElement, "data")!.Value;
        Assert.Equal(1, Prop(data, "totalCount")!.Value.GetInt32());
        Assert.Equal(1, Prop(data, "totalPages")!.Value.GetInt32());
    }

    // A count row's balance is read for that row's warehouse.
    [Fact]
    public async Task Census_balance_is_read_for_the_rows_warehouse()
    {
        CustomerTests.Fake.Rows.Clear();
        CustomerTests.Fake.Rows["p_StokSayimGetir"] = new() { ["StokID"] = 7, ["DepoID"] = 3 };
        // Calls is cleared so that only this request's repository calls are checked.
        StockFake.Calls.Clear();
        await StockFake.Call(factory, "GET", "GetStockTakingWithDate?Date=2024-01-02", null);
        // Equals(c.Args[1], 3) matches only a boxed int 3. The balance lookup must therefore
        // receive the row's DepoID as its second argument.
        Assert.Contains(StockFake.Calls, c => c.Method == "GetByStockTakingBalanceAsync" && Equals(c.Args[1], 3));
    }
}
