/*
 * Restaurant reports: the range each report sends to SQL Server, read at the command seam (no
 * connection is opened): a day without times is covered to its end, a bare hour is an hour, a
 * slash date is day-first and an end time ends the range; the expenses total adds every
 * register's sum; a by-user day end filters every query by the user; and the discounts total sums
 * the invoices the discount list sums.
 */
using System.Data;
using System.Data.Common;
using MediatR;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.AspNetCore.TestHost;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Diagnostics;
using Microsoft.Extensions.DependencyInjection;
using ZensaRo.Application.Features.QuickSalesReport.Common;
using ZensaRo.Application.Features.RestaurantReport.DayEndReportByUser;
using ZensaRo.Application.Features.RestaurantReport.ExpensesTotal;
using ZensaRo.Application.Models;
using ZensaRo.Persistence;

namespace ZensaRo.Tests;

/// <summary>
/// Sends RestaurantReport requests straight through MediatR on a derived host whose AppDbContext
/// has two interceptors. One suppresses the connection open. The other records each reader
/// command's DateTime parameters and SQL text, then answers with a prepared DataTable or throws to
/// stop the handler. Req builds a request by reflection from a report name; Run clears the shared
/// seam, sets its tables and returns the answer with the dates sent. Tests compare the bounds, SQL
/// texts across reports, and totals computed from supplied rows.
/// </summary>
[Collection("api")]
public class RestaurantReportTests(ApiFactory api)
{
    /// <summary>
    /// Static because the cached host holds this same instance. A new seam per test would never be
    /// seen by that host.
    /// </summary>
    private static readonly CommandSeam seam = new();
    /// <summary>
    /// Built on the first Run and reused by every later test in the class.
    /// </summary>
    private static WebApplicationFactory<ZensaRo.Api.Controllers.BaseController>? host;

    // Sends the request on a host whose commands stop at the seam; returns the answer (null when
    // the first command stopped it) and the DateTime parameters of that command.
    private async Task<(object? Answer, List<DateTime> Sent)> Run(object request, DataTable? rows = null, DataTable? sums = null)
    {
        // ??= builds the derived host only once; later calls reuse it with the same interceptors.
        host ??= api.WithWebHostBuilder(b => b.ConfigureTestServices(s => s.ConfigureDbContext<AppDbContext>(o => o.AddInterceptors(new NoConnection(), seam))));
        // Clearing and setting every seam field before each request keeps one test's commands and
        // tables out of the next.
        seam.Sent.Clear();
        seam.Sql.Clear();
        seam.Rows = rows;
        seam.Sums = sums;
        using var scope = host.Services.CreateScope();
        object? answer = null;
        // Only StoppedAtCommand is caught, leaving the answer null; any other exception fails the
        // test.
        try { answer = await scope.ServiceProvider.GetRequiredService<ISender>().Send(request); }
        catch (StoppedAtCommand) { }
        // Copied because seam.Sent is cleared by the next Run.
        return (answer, seam.Sent.ToList());
    }

    // A request of the named RestaurantReport job over one day.
    private static object Req(string report, string date = "31.01.2026", string? startTime = null, string? endTime = null)
    {
        // For example, "CheckList" resolves
        // ZensaRo.Application.Features.RestaurantReport.CheckList.CheckListRequest; an unknown
        // name gives null and fails on CreateInstance.
        var type = typeof(MovementQuery).Assembly.GetType($"ZensaRo.Application.Features.RestaurantReport.{report}.{report}Request")!;
        var request = Activator.CreateInstance(type)!;
        // Start and end get the same day, and null times stay null. Each property must exist, or
        // GetProperty's null fails at SetValue.
        foreach (var (name, value) in new[] { ("StartDate", date), ("EndDate", date), ("StartTime", startTime), ("EndTime", endTime) })
            type.GetProperty(name)!.SetValue(request, value);
        return request;
    }

    [Theory]
    [InlineData("BankTransactionsSummary")]
    [InlineData("CashExpenseList")]
    [InlineData("CashIncomeList")]
    [InlineData("ComplimentaryItems")]
    [InlineData("CreditSales")]
    [InlineData("DailySalesChart")]
    [InlineData("DayEndPosExpenseTotal")]
    [InlineData("DayEndPosIncomeTotal")]
    [InlineData("DiscountsTotal")]
    [InlineData("DiscountList")]
    [InlineData("ExpenseCreditCardList")]
    [InlineData("ExpenseEftTransferList")]
    [InlineData("ExpensesTotal")]
    [InlineData("IncomeEftTransferList")]
    [InlineData("IncomePosList")]
    [InlineData("RestaurantSalesTotalList")]
    [InlineData("DayEndGeneralTotal")]
    [InlineData("DayEndCashTotal")]
    public async Task OneDayWithoutTimes_RangeCoversTheWholeDay(string report)
    {
        var sent = (await Run(Req(report))).Sent;
        // The lowest date sent must be midnight of the day.
        Assert.Equal(new DateTime(2026, 1, 31), sent.Min());
        // The highest date sent may be anything from 23:59:59 to the next midnight, so an
        // inclusive end-of-day bound and an exclusive next-day bound both pass.
        Assert.InRange(sent.Max(), new DateTime(2026, 1, 31, 23, 59, 59), new DateTime(2026, 2, 1));
    }

    [Theory]
    [InlineData("SalesByHall", "31.01.2026", "8", "18", "2026-01-31 08:00", "2026-01-31 18:00")]
    [InlineData("SalesByMenuGroup", "31.01.2026", "8", "18", "2026-01-31 08:00", "2026-01-31 18:00")]
    [InlineData("SalesByTableType", "31.01.2026", "8", "18", "2026-01-31 08:00", "2026-01-31 18:00")]
    [InlineData("SalesByWaiter", "31.01.2026", "8", "18", "2026-01-31 08:00", "2026-01-31 18:00")]
    [InlineData("SalesByStockName", "31.01.2026", "8", "18", "2026-01-31 08:00", "2026-01-31 18:00")]
    [InlineData("SalesByStockNameCumulative", "31.01.2026", "8", "18", "2026-01-31 08:00", "2026-01-31 18:00")]
    [InlineData("GeneralSalesAnalysisByAmount", "31.01.2026", "8", "18", "2026-01-31 08:00", "2026-01-31 18:00")]
    [InlineData("GeneralSalesAnalysisByQuantity", "31.01.2026", "8", "18", "2026-01-31 08:00", "2026-01-31 18:00")]
    [InlineData("SalesByStockName", "5/1/2026", null, null, "2026-01-05 00:00", "2026-01-05 23:59")]
    [InlineData("SalesByStockName", "5/1/26", null, null, "2026-01-05 00:00", "2026-01-05 23:59")]
    [InlineData("SalesByStockNameCumulative", "5/1/26", null, null, "2026-01-05 00:00", "2026-01-05 23:59")]
    [InlineData("DayEndReportByUser", "31.01.2026", null, "12:00", "2026-01-31 00:00", "2026-01-31 12:00")]
    [InlineData("BankTransactionsSummary", "31.01.2026", "8", "18", "2026-01-31 08:00", "2026-01-31 18:00")]
    [InlineData("CashExpenseList", "31.01.2026", "8", "18", "2026-01-31 08:00", "2026-01-31 18:00")]
    [InlineData("CashIncomeList", "31.01.2026", "8", "18", "2026-01-31 08:00", "2026-01-31 18:00")]
    [InlineData("ComplimentaryItems", "31.01.2026", "8", "18", "2026-01-31 08:00", "2026-01-31 18:00")]
    [InlineData("ComplimentaryItemsTotal", "31.01.2026", "8", "18", "2026-01-31 08:00", "2026-01-31 18:00")]
    [InlineData("CreditSales", "31.01.2026", "8", "18", "2026-01-31 08:00", "2026-01-31 18:00")]
    [InlineData("DailySalesChart", "31.01.2026", "8", "18", "2026-01-31 08:00", "2026-01-31 18:00")]
    [InlineData("DayEndPosExpenseTotal", "31.01.2026", "8", "18", "2026-01-31 08:00", "2026-01-31 18:00")]
    [InlineData("DayEndPosIncomeTotal", "31.01.2026", "8", "18", "2026-01-31 08:00", "2026-01-31 18:00")]
    [InlineData("DayEndReport", "31.01.2026", "8", "18", "2026-01-31 08:00", "2026-01-31 18:00")]
    [InlineData("DayEndReportByUser", "31.01.2026", "8", "18", "2026-01-31 08:00", "2026-01-31 18:00")]
    [InlineData("DayEndGeneralTotal", "31.01.2026", "8", "18", "2026-01-31 08:00", "2026-01-31 18:00")]
    [InlineData("DayEndCashTotal", "31.01.2026", "8", "18", "2026-01-31 08:00", "2026-01-31 18:00")]
    [InlineData("DiscountsTotal", "31.01.2026", "8", "18", "2026-01-31 08:00", "2026-01-31 18:00")]
    [InlineData("DiscountList", "31.01.2026", "8", "18", "2026-01-31 08:00", "2026-01-31 18:00")]
    [InlineData("ExpenseCreditCardList", "31.01.2026", "8", "18", "2026-01-31 08:00", "2026-01-31 18:00")]
    [InlineData("ExpenseEftTransferList", "31.01.2026", "8", "18", "2026-01-31 08:00", "2026-01-31 18:00")]
    [InlineData("ExpensesTotal", "31.01.2026", "8", "18", "2026-01-31 08:00", "2026-01-31 18:00")]
    [InlineData("IncomeEftTransferList", "31.01.2026", "8", "18", "2026-01-31 08:00", "2026-01-31 18:00")]
    [InlineData("IncomePosList", "31.01.2026", "8", "18", "2026-01-31 08:00", "2026-01-31 18:00")]
    [InlineData("RestaurantSalesTotalList", "31.01.2026", "8", "18", "2026-01-31 08:00", "2026-01-31 18:00")]
    [InlineData("CheckList", "31.01.2026", "8", "18", "2026-01-31 08:00", "2026-01-31 18:00")]
    [InlineData("CancelledTables", "31.01.2026", "8", "18", "2026-01-31 08:00", "2026-01-31 18:00")]
    [InlineData("ClosedTables", "31.01.2026", "8", "18", "2026-01-31 08:00", "2026-01-31 18:00")]
    [InlineData("OpenTables", "31.01.2026", "8", "18", "2026-01-31 08:00", "2026-01-31 18:00")]
    [InlineData("PrintedCancellationsTotal", "31.01.2026", "8", "18", "2026-01-31 08:00", "2026-01-31 18:00")]
    public async Task Range_FollowsTheGivenDatesAndTimes(string report, string date, string? startTime, string? endTime, string from, string to)
    {
        // Min and max are taken over every DateTime the stopped command carried.
        var sent = (await Run(Req(report, date, startTime, endTime))).Sent;
        // Minute format means a 23:59:59.9999999 end shows as 23:59, and "5/1/26" must read as 5
        // January 2026. The DayEndReportByUser row with only an end time starts at midnight.
        Assert.Equal(from, sent.Min().ToString("yyyy-MM-dd HH:mm"));
        Assert.Equal(to, sent.Max().ToString("yyyy-MM-dd HH:mm"));
    }

    [Fact] // a time with a day part is refused instead of being read as midnight
    public async Task PrintedCancellationsTotal_RefusesATimeWithADayPart()
    {
        // "1.08:00" has a day part before the hours.
        var (answer, sent) = await Run(Req("PrintedCancellationsTotal", endTime: "1.08:00"));
        // Success is read by reflection because the answer's type differs per report.
        Assert.False((bool)answer!.GetType().GetProperty("Success")!.GetValue(answer)!);
        // No date sent shows the refusal came before any command.
        Assert.Empty(sent);
    }

    [Fact] // two registers with 10 and 20 of expenses give 30, not the first register's 10
    public async Task ExpensesTotal_AddsEveryRegister()
    {
        // With only Rows set, every reader command is answered by this one-column table of 10 and
        // 20, so Balance must be their sum, 30.
        var rows = new DataTable();
        rows.Columns.Add("Total", typeof(decimal));
        rows.Rows.Add(10m);
        rows.Rows.Add(20m);
        var answer = (Response<ExpensesTotalResponse>)(await Run(Req("ExpensesTotal"), rows)).Answer!;
        Assert.Equal(30m, answer.Data.Balance);
    }

    [Fact] // with a user name, every section's query is narrowed to that user, the credit sales too
    public async Task DayEndReportByUser_EveryQueryFiltersTheUser()
    {
        // The cast holds because Req builds the request type named by the report.
        var request = (DayEndReportByUserRequest)Req("DayEndReportByUser");
        request.UserNames = ["ali"];
        var (none, zero) = (new DataTable(), new DataTable());
        // none gives list queries an empty, 40-column result. zero answers every query starting
        // with SELECT COALESCE(SUM( with a single 0.
        for (var i = 0; i < 40; i++) none.Columns.Add("c" + i);
        zero.Columns.Add("Total", typeof(decimal));
        zero.Rows.Add(0m);
        await Run(request, none, zero);
        // Requiring a query on [RestaurantAdisyonKasa] keeps the All check from passing on a run
        // that stopped after only a few queries.
        Assert.Contains(seam.Sql, q => q.Contains("[RestaurantAdisyonKasa]"));
        // Every captured query must filter on the @u parameter.
        Assert.All(seam.Sql, q => Assert.Contains("[KayitYapanKullanici] = @u", q));
    }

    [Fact] // the discounts total sums the same invoices as the discount list's total
    public async Task DiscountsTotal_SumsWhatTheDiscountListSums()
    {
        // With no tables, each run stops at its first command, so Single sees exactly one text per
        // report.
        await Run(Req("DiscountList"));
        var list = seam.Sql.Single();
        await Run(Req("DiscountsTotal"));
        // The two texts must match character for character.
        Assert.Equal(list, seam.Sql.Single());
    }

    /// <summary>
    /// Thrown on purpose, so Run can tell a deliberate stop from a real failure.
    /// </summary>
    class StoppedAtCommand : Exception;

    class NoConnection : DbConnectionInterceptor
    {
        public override ValueTask<InterceptionResult> ConnectionOpeningAsync(DbConnection c, ConnectionEventData e, InterceptionResult r, CancellationToken t = default)
            => new(InterceptionResult.Suppress());
    }

    // Keeps each command's DateTime parameters and text, and answers with Rows (Sums, when given,
    // for a lone SUM), or stops the handler there.
    class CommandSeam : DbCommandInterceptor
    {
        public readonly List<DateTime> Sent = new();
        public readonly List<string> Sql = new();
        /// <summary>
        /// Rows answers any reader command; Sums, when set, answers only commands starting with
        /// SELECT COALESCE(SUM(. When the chosen table is null, the command is stopped.
        /// </summary>
        public DataTable? Rows, Sums;

        public override ValueTask<InterceptionResult<DbDataReader>> ReaderExecutingAsync(DbCommand c, CommandEventData e, InterceptionResult<DbDataReader> r, CancellationToken t = default)
        {
            Sent.AddRange(c.Parameters.Cast<DbParameter>().Select(p => p.Value).OfType<DateTime>());
            Sql.Add(c.CommandText);
            var rows = Sums != null && c.CommandText.StartsWith("SELECT COALESCE(SUM(") ? Sums : Rows;
            // CreateDataReader gives a fresh reader per command, so one table can answer many
            // commands in the same run.
            return rows == null ? throw new StoppedAtCommand() : new(InterceptionResult<DbDataReader>.SuppressWithResult(rows.CreateDataReader()));
        }
    }
}
