/*
 * Reports: every report request has a registered handler; each job runs through
 * its controller and handler to SQL Server and answers with the program's own error here; the
 * validators and the handlers' own date rules refuse bad input before any database call.
 */
using System.Data.Common;
using System.Data.SqlTypes;
using System.Diagnostics;
using MediatR;
using Microsoft.AspNetCore.TestHost;
using Microsoft.Data.SqlClient;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Diagnostics;
using Microsoft.Extensions.DependencyInjection;
using ZensaRo.Application.Features.QuickSalesReport.Common;
using ZensaRo.Application.Features.QuickSalesReport.InvoiceProfitabilityWithVatDetail;
using ZensaRo.Persistence;

namespace ZensaRo.Tests;

/// <summary>
/// Exercises the report features from outside. A reflection scan checks that every request class in
/// the four report feature namespaces resolves a MediatR handler. HTTP calls with a minted token
/// show the listed jobs failing at SQL Server with their own status, after which the host still
/// answers. Validators and the handlers' date rules refuse bad input quickly. Other tests build a
/// derived host whose AppDbContext gets an EF Core interceptor, so the dates and SQL of each query
/// can be read, or read procedure arguments recorded through MoneyTests and CustomerTests helpers;
/// range parsing and profitability are called directly.
/// </summary>
[Collection("api")]
public class ReportsTests(ApiFactory api)
{
    /// <summary>
    /// Dates are day-first (dd.MM.yyyy), so this covers all of January 2026; it is appended after
    /// '?' in each URL that uses it.
    /// </summary>
    private const string Range = "StartDate=01.01.2026&EndDate=31.01.2026";

    /// <summary>
    /// Each call builds a fresh client from the shared factory, carrying a token made by ApiFactory
    /// from these three values.
    /// </summary>
    private HttpClient Client() => api.ClientWithToken("admin", "TEST", "MobilRaporlama");

    /// <summary>
    /// The application assembly is found through MovementQuery. Each IRequest&lt;T&gt; a matching
    /// class implements becomes the closed IRequestHandler&lt;TRequest, T&gt; type that must
    /// resolve.
    /// </summary>
    [Fact]
    public void EveryReportRequest_HasAHandlerThatResolves()
    {
        var handlerType = typeof(IRequestHandler<,>);
        var requests = typeof(MovementQuery).Assembly.GetTypes()
            .Where(t => t is { IsClass: true, IsAbstract: false } && t.Namespace != null
                        && new[] { "Dashboard", "PreAccounting", "QuickSalesReport", "RestaurantReport" }.Any(a => t.Namespace.StartsWith("ZensaRo.Application.Features." + a + ".")))
            .SelectMany(t => t.GetInterfaces().Where(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IRequest<>))
                .Select(i => handlerType.MakeGenericType(t, i.GetGenericArguments()[0])))
            .ToList();
        // The floor guards the scan itself: if the namespace filter matched nothing, the Empty
        // check below would pass on an empty list.
        Assert.True(requests.Count > 90);
        using var scope = api.Services.CreateScope();
        // Resolving inside a scope lets scoped handlers and their dependencies resolve. Only the
        // request names whose handler came back null are collected, so a failure lists exactly the
        // missing ones.
        Assert.Empty(requests.Where(h => scope.ServiceProvider.GetService(h) is null).Select(h => h.GenericTypeArguments[0].Name));
    }

    /// <summary>
    /// With no reachable SQL Server, a 500 answer must carry "Unhandled Exception" text. The
    /// StockInventoryReport row instead answers 400 with the procedure's SQL Server error.
    /// </summary>
    [Theory]
    [InlineData("Dashboard/Summary?" + Range, 500)]
    [InlineData("PreAccountingReport/StockBalanceList?Page=1&PageSize=10", 500)]
    [InlineData("PreAccountingReport/InvoiceDetail?DocumentNo=A1", 500)]
    [InlineData("PreAccountingReport/IncomeExpenseBalance?" + Range, 500)]
    [InlineData("QuickSalesReport/Returns?" + Range, 500)]
    [InlineData("QuickSalesReport/SalesInvoiceList?" + Range, 500)]
    [InlineData("QuickSalesReport/StockInventoryReport?" + Range, 400)]          // the procedure's error
    [InlineData("QuickSalesReport/ManagerScreenSummary?" + Range, 500)]
    [InlineData("RestaurantReport/SalesByWaiter?" + Range, 500)]
    [InlineData("RestaurantReport/CheckList?" + Range, 500)]
    [InlineData("RestaurantReport/IncomeExpenseBalance?" + Range, 500)]
    [InlineData("RestaurantReport/TurnoverSummary?" + Range, 500)]
    public async Task Job_ReachesSqlServer_AnswersWithOwnError_AndKeepsRunning(string url, int status)
    {
        var client = Client();
        var watch = Stopwatch.StartNew();
        var answer = await client.GetAsync("/api/" + url);
        // The bound keeps a job that hangs at the connection from passing as a failure.
        Assert.True(watch.Elapsed < TimeSpan.FromSeconds(60));
        Assert.Equal(status, (int)answer.StatusCode);
        Assert.Contains(status == 500 ? "Unhandled Exception" : "SQL Server", await answer.Content.ReadAsStringAsync());
        // A second call on the same client must still get 200, showing the failed job left the
        // host able to serve requests.
        Assert.Equal(200, (int)(await client.GetAsync("/api/RestaurantReport/Test")).StatusCode);
    }

    [Fact] // the unprinted cancellations batch is read as written (no EF composition over it), so it fails at SQL Server
    public async Task UnprintedCancellations_FailsAtTheSqlServerConnection()
    {
        // ConnectionSeam only records the failure and does not suppress it, so SqlClient really
        // tries to connect and its exception is kept.
        var seam = new ConnectionSeam();
        // The derived host's client has no default token, so one is set on it next.
        var client = api.WithWebHostBuilder(b => b.ConfigureTestServices(s => s.ConfigureDbContext<AppDbContext>(o => o.AddInterceptors(seam)))).CreateClient();
        client.DefaultRequestHeaders.Authorization = new("Bearer", api.Token("admin", "01", "MobilRaporlama"));
        var answer = await client.GetAsync("/api/RestaurantReport/UnprintedCancellations?" + Range);
        Assert.Equal(500, (int)answer.StatusCode);
        // A SqlException at connection open shows the batch was sent on to the provider rather
        // than failing earlier in query translation.
        Assert.IsType<SqlException>(seam.Failed);
    }

    [Fact] // price changes come from the stock label job's procedure over the request's range
    public async Task StockPriceChanges_SendsTheRangeToThePriceChangeProcedure()
    {
        // CallRecorded sends the request under the module token. The expected values are the
        // request dates written as yyyyMMdd: 05.01.2026 gives 20260105 and 31.01.2026 gives
        // 20260131.
        await MoneyTests.CallRecorded(api, "MobilRaporlama", "GET", "api/QuickSalesReport/StockPriceChanges?StartDate=05.01.2026&EndDate=31.01.2026", null);
        MoneyTests.AssertSent("p_FiyatiDegisenStokListesi", "IslemTarihi1", "20260105");
        MoneyTests.AssertSent("p_FiyatiDegisenStokListesi", "IslemTarihi2", "20260131");
    }

    [Fact] // with no end time, the inventory procedure's end bound stays on the end date as a SQL datetime
    public async Task StockInventory_EndBoundStaysOnTheEndDate()
    {
        await MoneyTests.CallRecorded(api, "MobilRaporlama", "GET", "api/QuickSalesReport/StockInventoryReport?" + Range, null);
        // The recorded call is picked by procedure name. Its Args are read as a dictionary keyed
        // by parameter name.
        var args = (IDictionary<string, object?>)CustomerTests.SpRecorder.Calls.First(c => c.Proc == "pr_StokEnvanterRaporu").Args!;
        // SqlDateTime keeps 1/300 s, so an end of 23:59:59.9999999 rounds up to 1 February.
        // Comparing the rounded date therefore fails for such an end and passes for an end at
        // 23:59:59.
        Assert.Equal(new DateTime(2026, 1, 31), new SqlDateTime((DateTime)args["Bitis"]!).Value.Date);
    }

    class ConnectionSeam : DbConnectionInterceptor
    {
        /// <summary>
        /// Stays null unless opening a connection fails; a later failure overwrites an earlier one.
        /// </summary>
        public Exception? Failed;
        /// <summary>
        /// Returning a completed task does not swallow the error, so the request still fails with
        /// 500.
        /// </summary>
        public override Task ConnectionFailedAsync(DbConnection c, ConnectionErrorEventData e, CancellationToken t = default) { Failed = e.Exception; return Task.CompletedTask; }
    }

    /// <summary>
    /// Both Test actions answer with text naming their area without touching the database.
    /// </summary>
    [Theory]
    [InlineData("PreAccountingReport/Test", "PreAccounting")]
    [InlineData("QuickSalesReport/Test", "Quick Sales")]
    public async Task TestEndpoints_AnswerWithoutDatabase(string url, string name)
        => Assert.Contains(name, await Client().GetStringAsync("/api/" + url));

    /// <summary>
    /// Validator failures answer 403 with the rule's message. The handlers' own date checks answer
    /// 400, or 200 with the error in the body for the last two rows; the last row gives only a
    /// StartDate.
    /// </summary>
    [Theory]
    [InlineData("QuickSalesReport/IncomePos?EndDate=31.01.2026", 403, "StartDate is required")]
    [InlineData("PreAccountingReport/ExpenseCreditCard?" + Range + "&StartTime=25:99", 403, "Start time must be valid")]
    [InlineData("PreAccountingReport/TopDebtorsList?Page=1&PageSize=0", 403, "Page Size")]
    [InlineData("PreAccountingReport/InvoiceDetail", 403, "DocumentNo is required")]
    [InlineData("QuickSalesReport/ExpenseEftTransfer?StartDate=2026/01/01&EndDate=31.01.2026", 400, "Invalid date format")]
    [InlineData("PreAccountingReport/IncomeExpenseBalance?StartDate=1.13.2026&EndDate=31.01.2026", 400, "Invalid date format")]
    [InlineData("RestaurantReport/ComplimentaryItemsTotal?StartDate=2026.01.01&EndDate=31.01.2026", 200, "Invalid date format")]
    [InlineData("PreAccountingReport/TopSellingProductsList?Page=1&PageSize=10&StartDate=01.01.2026", 200, "birlikte verilmelidir")]
    public async Task BadInput_IsRefusedBeforeAnyDatabaseCall(string url, int status, string error)
    {
        var watch = Stopwatch.StartNew();
        var answer = await Client().GetAsync("/api/" + url);
        Assert.Equal(status, (int)answer.StatusCode);
        Assert.Contains(error, await answer.Content.ReadAsStringAsync());
        // Five seconds sits far below a connection timeout, so a refusal that still tried the
        // database would likely fail here.
        Assert.True(watch.Elapsed < TimeSpan.FromSeconds(5));
    }

    /// <summary>
    /// Traced rows: with no times, 01.01–31.01 spans midnight to 23:59:59. "5.1.26" reads as 5
    /// January 2026. "01/02/2026" is day-first, so 1 February. "x" as a start time leaves midnight.
    /// Bare "9" and "14" become 09:00 and 14:00.
    /// </summary>
    [Theory]
    [InlineData("01.01.2026", "31.01.2026", null, null, "2026-01-01 00:00:00", "2026-01-31 23:59:59")]
    [InlineData("2026-01-05", "5.1.26", "08:30", "18:00", "2026-01-05 08:30:00", "2026-01-05 18:00:00")]
    [InlineData("01/02/2026", "01.02.2026", "x", "7:05", "2026-02-01 00:00:00", "2026-02-01 07:05:00")]
    [InlineData("05.01.2026", "05.01.2026", "9", "14", "2026-01-05 09:00:00", "2026-01-05 14:00:00")]
    public void MovementRange_AddsTimes_EndDefaultsToEndOfDay(string sd, string ed, string? st, string? et, string start, string end)
    {
        Assert.True(MovementQuery.TryParseRange(new RangeText(sd, ed, st, et), out var s, out var e));
        Assert.Equal(start, s.ToString("yyyy-MM-dd HH:mm:ss"));
        Assert.Equal(end, e.ToString("yyyy-MM-dd HH:mm:ss"));
        // A year-first dotted start date fails parsing whatever the other values are.
        Assert.False(MovementQuery.TryParseRange(new RangeText("2026.01.01", ed, null, null), out _, out _));
    }

    [Theory] // the times reach the query as clock times: a bare hour is that hour, and the end time bounds the range
    [InlineData("DiscountTotal", "05.01 14:00:00")]
    [InlineData("DomesticSalesTotal", "05.01 14:00:00.9999999")]
    [InlineData("IncomeGeneralTotal", "05.01 14:00:00")]
    [InlineData("ExpenseGeneralTotal", "05.01 14:00:00")]
    [InlineData("DailySalesChart", "05.01 14:00:00")]
    [InlineData("SalesByStockName", "05.01 14:00:00")]
    [InlineData("CashRegisterSummary", "05.01 14:00:00")]
    public async Task ReportTimes_BoundTheQueriedRange(string report, string end)
    {
        // The seam suppresses the connection open and records each command's DateTime parameters
        // and text, so the report's query is captured without a server.
        var seam = new CommandSeam();
        var client = api.WithWebHostBuilder(b => b.ConfigureTestServices(s => s.ConfigureDbContext<AppDbContext>(o => o.AddInterceptors(seam)))).CreateClient();
        client.DefaultRequestHeaders.Authorization = new("Bearer", api.Token("admin", "01", "MobilRaporlama"));
        // Both dates are 05.01.2026 with hours 9 and 14. DomesticSalesTotal's end carries
        // .9999999, an end that keeps the whole 14:00:00 second.
        await client.GetAsync($"/api/QuickSalesReport/{report}?StartDate=05.01.2026&EndDate=05.01.2026&StartTime=9&EndTime=14");
        // FFFFFFF prints fraction digits only when they are nonzero, so 14:00:00 and
        // 14:00:00.9999999 stay distinct; only the first two dates sent are compared.
        Assert.Equal(["05.01 09:00:00", end], seam.Dates.Select(d => d.ToString("dd.MM HH:mm:ss.FFFFFFF")).Take(2));
    }

    /// <summary>
    /// 5/1/2026 reads as 5 January and ends at 23:59:59.9999999. The ISO row's end is sent as the
    /// next midnight, 06.01 00:00:00.
    /// </summary>
    [Theory] // slash dates are day-first, and a date-only end takes in the whole end day
    [InlineData("PreAccountingReport/CashIncomeTotal?StartDate=5/1/2026&EndDate=5/1/2026", "05.01 23:59:59.9999999")]
    [InlineData("PreAccountingReport/DiscountTotal?StartDate=2026-01-05&EndDate=2026-01-05", "06.01 00:00:00")]
    public async Task ReportDates_BoundTheQueriedRange(string url, string end)
    {
        var seam = new CommandSeam();
        var client = api.WithWebHostBuilder(b => b.ConfigureTestServices(s => s.ConfigureDbContext<AppDbContext>(o => o.AddInterceptors(seam)))).CreateClient();
        client.DefaultRequestHeaders.Authorization = new("Bearer", api.Token("admin", "01", "MobilRaporlama"));
        await client.GetAsync("/api/" + url);
        Assert.Equal(["05.01 00:00:00", end], seam.Dates.Select(d => d.ToString("dd.MM HH:mm:ss.FFFFFFF")).Take(2));
    }

    [Fact] // a cancelled invoice's discount stays out of the discount total, as a deleted one's does
    public async Task DiscountTotal_LeavesOutCancelledInvoices()
    {
        var seam = new CommandSeam();
        var client = api.WithWebHostBuilder(b => b.ConfigureTestServices(s => s.ConfigureDbContext<AppDbContext>(o => o.AddInterceptors(seam)))).CreateClient();
        client.DefaultRequestHeaders.Authorization = new("Bearer", api.Token("admin", "01", "MobilRaporlama"));
        await client.GetAsync("/api/QuickSalesReport/DiscountTotal?StartDate=05.01.2026&EndDate=05.01.2026");
        // Single requires the report to issue exactly one command. Its text must hold EF Core's
        // translation of the FaturasiIptal filter.
        Assert.Contains("[f].[FaturasiIptal] <> CAST(1 AS bit)", seam.Sql.Single());
    }

    // Skips the connection (there is no SQL Server) and keeps the date values and text of each query.
    class CommandSeam : IDbConnectionInterceptor, IDbCommandInterceptor
    {
        /// <summary>
        /// Dates accumulate in parameter order across every command of the request.
        /// </summary>
        public List<DateTime> Dates = [];
        public List<string> Sql = [];
        /// <summary>
        /// Suppress makes EF Core carry on as though the connection were open.
        /// </summary>
        public ValueTask<InterceptionResult> ConnectionOpeningAsync(DbConnection c, ConnectionEventData e, InterceptionResult r, CancellationToken t = default) => new(InterceptionResult.Suppress());
        /// <summary>
        /// CommandInitialized runs once text and parameters are set, before execution, so values
        /// are kept even when execution later fails.
        /// </summary>
        public DbCommand CommandInitialized(CommandEndEventData e, DbCommand c) { Dates.AddRange(c.Parameters.Cast<DbParameter>().Select(p => p.Value).OfType<DateTime>()); Sql.Add(c.CommandText); return c; }
    }

    /// <summary>
    /// Profit is sales minus purchase; percent is profit over purchase to two places. For example,
    /// 300 → 200 gives −100 and −33.33. A zero purchase gives 0 percent instead of dividing by
    /// zero.
    /// </summary>
    [Theory]
    [InlineData(100, 125, 25, 25)]
    [InlineData(300, 200, -100, -33.33)]
    [InlineData(0, 50, 50, 0)]
    public void Profitability_ProfitAndPercentOverPurchase(decimal purchase, decimal sales, decimal profit, decimal percent)
        => Assert.Equal((profit, percent), InvoiceProfitabilityLineDto.Calculate(purchase, sales));

    /// <summary>
    /// Implementing IDateTimeRangeRequest lets TryParseRange run without any real request type.
    /// </summary>
    private record RangeText(string StartDate, string EndDate, string? StartTime, string? EndTime) : IDateTimeRangeRequest;
}
