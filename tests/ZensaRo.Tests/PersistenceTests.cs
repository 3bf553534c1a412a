/*
 * Data layer rules: what a stored procedure call hands to SqlClient, the company database chosen
 * from the companycode claim, database-name checks, quick failure without a SQL Server, and what
 * the repositories send, recorded by a stand-in for the server.
 */
using System.Data;
using System.Data.Common;
using System.Data.SqlTypes;
using System.Diagnostics;
using System.Globalization;
using System.Security.Claims;
using MediatR;
using Microsoft.Data.SqlClient;
using Microsoft.AspNetCore.Http;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Diagnostics;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using ZensaRo.Domain.Common;
using ZensaRo.Domain.Entities.Customer;
using ZensaRo.Domain.Entities.Invoice;
using ZensaRo.Domain.Entities.Settings;
using ZensaRo.Domain.Entities.Stock;
using ZensaRo.Domain.Interfaces;
using ZensaRo.Persistence;
using ZensaRo.Persistence.Common;
using ZensaRo.Persistence.Extensions;
using ZensaRo.Persistence.Repositories;

namespace ZensaRo.Tests;

/// <summary>
/// Builds the data layer from AddInfrastructure in a separate service provider and checks it
/// without a reachable SQL Server. Services is the shared entry: it feeds connection strings and a
/// claims principal into the container, and when given a FakeDb hooks it into AppDbContext so each
/// command is recorded and answered there instead of being sent. Repository tests then make a call,
/// often under Record.ExceptionAsync because the empty replies can break reading results, and
/// assert on FakeDb.Commands: the SQL text, parameters, order and whether a command ran inside a
/// transaction. Commits are counted separately, so a committed batch can be told from one that was
/// not.
/// </summary>
public class PersistenceTests
{
    /// <summary>
    /// Loopback port 1 with a one-second connect timeout and no database name; tests append
    /// Database=... themselves, and the quick-failure test relies on connection attempts ending
    /// fast here.
    /// </summary>
    private const string Server = "Server=127.0.0.1,1;User Id=sa;Password=x;TrustServerCertificate=True;Connect Timeout=1";

    /// <summary>
    /// Returns a scope's provider, so scoped services such as AppDbContext and the repositories
    /// resolve within that scope.
    /// </summary>
    private static IServiceProvider Services(string db, string? companyCode, FakeDb? fake = null)
    {
        // Only the db entry varies per test; FlapDb always names the same server with
        // Database=FLAP.
        var config = new ConfigurationBuilder().AddInMemoryCollection(new Dictionary<string, string?>
        {
            ["ConnectionStrings:db"] = db,
            ["ConnectionStrings:FlapDb"] = Server + ";Database=FLAP",
        }).Build();
        // The configuration, the HTTP context accessor and a MediatR publisher over this same
        // provider are registered before AddInfrastructure, which receives the same configuration.
        var services = new ServiceCollection().AddSingleton<IConfiguration>(config).AddHttpContextAccessor()
            .AddSingleton<IPublisher>(sp => new Mediator(sp));
        services.AddInfrastructure(config);
        // The interceptor is added on top of AddInfrastructure's own context options; without it
        // the context would try the unreachable Server.
        if (fake != null) services.ConfigureDbContext<AppDbContext>(o => o.AddInterceptors(fake));
        var provider = services.BuildServiceProvider();
        // With no company code there is no claim at all, the case where the connection string's
        // own database must stand.
        var claims = companyCode == null ? new Claim[0] : new[] { new Claim("companycode", companyCode) };
        // Giving the identity an authentication type makes it count as authenticated; the context
        // is set before the scope is created and returned.
        provider.GetRequiredService<IHttpContextAccessor>().HttpContext = new DefaultHttpContext { User = new ClaimsPrincipal(new ClaimsIdentity(claims, "test")) };
        return provider.CreateScope().ServiceProvider;
    }

    /// <summary>
    /// Any Database keyword, whatever its case or spacing, gives way to the claim's company code, a
    /// string without one gains it, and with no claim the configured ZensaRo stays.
    /// </summary>
    [Theory]
    [InlineData(Server + ";Database=ZensaRo", "ACME", "ACME")]
    [InlineData(Server + ";database = ZensaRo", "ACME", "ACME")]
    [InlineData(Server, "ACME", "ACME")]
    [InlineData(Server + ";Database=ZensaRo", null, "ZensaRo")]
    public void Company_database_comes_from_the_companycode_claim(string db, string? companyCode, string expected)
    {
        var context = Services(db, companyCode).GetRequiredService<AppDbContext>();
        var connection = new SqlConnectionStringBuilder(context.Database.GetConnectionString());
        // The server part must come through untouched; only the catalog changes.
        Assert.Equal((expected, "127.0.0.1,1"), (connection.InitialCatalog, connection.DataSource));
    }

    [Fact]
    public void Builder_names_parameters_and_repository_turns_them_into_sql_parameters()
    {
        var command = new StoredProcedureCommandBuilder("p_Test")
            .WithParameters(new { Id = 5, Name = (string?)null })
            .WithParameter("@Kod", "A")
            .WithParameters(new Dictionary<string, object> { ["Tutar"] = ParamHelpers.DecimalNumber(1.5m, 18, 2) })
            .WithOutputParameter("Sonuc", SqlDbType.NVarChar)
            .WithInputOutputParameter("Sayac", null, SqlDbType.Int)
            .WithTimeout(7)
            .Build();

        // Anonymous members and dictionary keys gain an @ prefix, an already prefixed name keeps
        // it, order follows the calls, and output and input-output parameters stay out of
        // InputParameters.
        Assert.Equal(new[] { "@Id", "@Name", "@Kod", "@Tutar" }, command.InputParameters.Keys);
        // A null member is kept as DBNull.Value rather than dropped, so @Name still reaches SQL
        // Server.
        Assert.Equal(DBNull.Value, command.InputParameters["@Name"]);
        Assert.Equal(7, command.TimeoutSeconds);

        // ToSqlParameters merges the inputs with the output and input-output specs; keying by name
        // lets each be checked alone.
        var p = StoredProcedureRepository.ToSqlParameters(command).ToDictionary(x => x.ParameterName);
        Assert.Equal(5, p["@Id"].Value);
        // The spec made by DecimalNumber comes out typed as decimal instead of leaving SqlClient
        // to infer it.
        Assert.Equal(DbType.Decimal, p["@Tutar"].DbType);
        // An NVarChar output given no length gets size -1, which SqlClient treats as
        // nvarchar(max).
        Assert.Equal((ParameterDirection.Output, -1), (p["@Sonuc"].Direction, p["@Sonuc"].Size));
        // An input-output parameter with a null starting value is sent as DBNull as well.
        Assert.Equal((ParameterDirection.InputOutput, (object)DBNull.Value), (p["@Sayac"].Direction, p["@Sayac"].Value));
    }

    /// <summary>
    /// Accepted names start with a letter or underscore and go on with letters, digits or
    /// underscores; a leading digit, a hyphen, brackets, semicolons or an empty string throw.
    /// </summary>
    [Theory]
    [InlineData("Db_01", true)]
    [InlineData("_acme", true)]
    [InlineData("1Db", false)]
    [InlineData("Db-01", false)]
    [InlineData("a];DROP DATABASE x;--", false)]
    [InlineData("", false)]
    public void SqlIdentifier_accepts_only_plain_names(string name, bool ok)
    {
        // An accepted name comes back unchanged, so callers can use the return value directly.
        if (ok) Assert.Equal(name, SqlIdentifier.EnsureSafeDatabaseName(name));
        else Assert.Throws<ArgumentException>(() => SqlIdentifier.EnsureSafeDatabaseName(name));
    }

    [Fact]
    public async Task Without_sql_server_procedures_fail_quickly_with_their_own_error()
    {
        var services = Services(Server + ";Database=ZensaRo", "ACME");
        // Reading Model shows the context can be built without opening a connection.
        Assert.NotNull(services.GetRequiredService<AppDbContext>().Model);
        var repository = services.GetRequiredService<IStoredProcedureRepository>();
        var watch = Stopwatch.StartNew();

        // A query failure is folded into a result with IsSuccess false and a message, while the
        // transaction helper lets its exception out; both are run to show the difference.
        var result = await repository.ExecuteQueryAsync<int>("p_Test", new { Id = 1 });
        await Assert.ThrowsAnyAsync<Exception>(() => repository.ExecuteInTransactionAsync(_ => Task.FromResult(1)));

        Assert.False(result.IsSuccess);
        Assert.NotEmpty(result.ErrorMessage);
        // The failed transaction must not leave the repository marked as being inside one.
        Assert.False(repository.HasActiveTransaction);
        // The bound is loose against the one-second connect timeout but catches a call that waits
        // far longer.
        Assert.True(watch.Elapsed < TimeSpan.FromSeconds(20), watch.Elapsed.ToString());
    }

    [Fact]
    public async Task Invoice_writes_reach_the_database_as_commands_and_store_every_deduction()
    {
        var db = new FakeDb();
        var invoices = new InvoiceRepository(Services(Server + ";Database=ZensaRo", "ACME", db).GetRequiredService<AppDbContext>());

        // 1 matches the one affected row reported for each non-query.
        Assert.Equal(1, await invoices.AddRefundInvoice(7, "SF1", new DateTime(2026, 1, 5)));
        Assert.Equal(1, await invoices.InsertInvoiceAdditionalDeductions(new() { new() { InvoiceId = 7, GroupCodeId = 1, Amount = 2 }, new() { InvoiceId = 7, GroupCodeId = 2, Amount = 3 } }));
        // Three inserts are the refund plus one per deduction, 1 + 2; a deduction left unstored
        // would bring the count down to 2.
        Assert.Equal(3, db.Commands.Count(c => c.Sql.Contains("insert", StringComparison.OrdinalIgnoreCase)));
    }

    [Fact]
    public async Task Invoice_list_filters_by_every_chosen_type()
    {
        var db = new FakeDb();
        var invoices = new InvoiceRepository(Services(Server + ";Database=ZensaRo", "ACME", db).GetRequiredService<AppDbContext>());

        // The empty reader can make reading the page fail, so any exception is swallowed; only the
        // recorded SQL is checked.
        await Record.ExceptionAsync(() => invoices.InvoiceList(new WarehouseEntryExitReportFilter { fatTru = "Fatura", Types = new() { "Iade", "Proforma" } }, 1, 20));
        // Both chosen types must show up in the first command, as N'İ' and N'P'.
        Assert.Contains("N'İ'", db.Commands[0].Sql);
        Assert.Contains("N'P'", db.Commands[0].Sql);
    }

    [Fact]
    public async Task Stock_labels_filter_by_brand_and_model()
    {
        var db = new FakeDb();
        var stocks = new StockRepository(Services(Server + ";Database=ZensaRo", "ACME", db).GetRequiredService<AppDbContext>());

        await Record.ExceptionAsync(() => stocks.GetStockLabelsPrinting(new StockLabelsPrintingFilter { BrandIds = new() { 3 }, ModelIds = new() { 4 } }, 1, 20));
        // Assert.Single also proves the brand and model filter is built into one command.
        Assert.Contains("[MarkaID]", Assert.Single(db.Commands).Sql);
    }

    [Fact]
    public async Task Customer_transaction_dates_are_sent_as_the_chosen_days_whatever_the_culture()
    {
        var db = new FakeDb();
        var customers = new CustomerRepository(Services(Server + ";Database=ZensaRo", "ACME", db).GetRequiredService<AppDbContext>());
        var culture = CultureInfo.CurrentCulture;
        // Turkish culture formats dates differently from the invariant culture; the finally block
        // restores the caller's culture so later tests are unaffected.
        CultureInfo.CurrentCulture = new CultureInfo("tr-TR");
        try
        {
            await Record.ExceptionAsync(() => customers.GetCustomerTransactionsFilterAsync(new CustomerListFilter
            {
                CustomerListOpeningType = default, FirstDate = new DateTime(2026, 1, 15, 10, 0, 0), LastDate = new DateTime(2026, 1, 20, 10, 0, 0),
                Starts = "", CariIsim = "C1", HareketTipi = "", Item = "", Kullanici = "u"
            }, 1, 20));
        }
        finally { CultureInfo.CurrentCulture = culture; }

        var p = db.Commands[0].Parameters.ToDictionary(x => x.ParameterName);
        // 10:00 on the 15th must arrive as midnight of the 15th, the chosen day with its time cut
        // off.
        Assert.Equal(new DateTime(2026, 1, 15), p["@FirstDate"].Value);
        var last = (DateTime)p["@LastDate"].Value;
        // A datetime value is passed through SqlDateTime, which rounds to SQL Server's
        // 1/300-second steps, so the date checked is the one the server would store; 23:59:59.999
        // on the 20th, for example, would round to midnight of the 21st and fail here.
        Assert.Equal(new DateTime(2026, 1, 20), (p["@LastDate"].SqlDbType == SqlDbType.DateTime ? new SqlDateTime(last).Value : last).Date);
    }

    [Fact]
    public async Task Customer_transactions_come_back_one_page_at_a_time()
    {
        // Answers go to reader commands in order: the first gets Bakiye 0, the second DovizBakiye
        // 0, the third TotalCount 45, and any later one no rows.
        var db = new FakeDb { Answers = { ("Bakiye", 0m), ("DovizBakiye", 0m), ("TotalCount", 45) } };
        var customers = new CustomerRepository(Services(Server + ";Database=ZensaRo", "ACME", db).GetRequiredService<AppDbContext>());

        await Record.ExceptionAsync(() => customers.GetCustomerTransactionsFilterAsync(new CustomerListFilter
        {
            CustomerListOpeningType = default, FirstDate = new DateTime(2026, 1, 1), LastDate = new DateTime(2026, 1, 31),
            Starts = "", CariIsim = "C1", HareketTipi = "", Item = "", Kullanici = "u"
        }, 2, 20));

        // The fourth command carries the page; with page 2 and size 20 the offset is (2-1)*20 =
        // 20, so rows 21 to 40 of the 45.
        Assert.Contains("offset (@Page-1)*@PageSize rows fetch next @PageSize rows only", db.Commands[3].Sql);
    }

    [Fact]
    public async Task Customer_balance_as_of_a_date_stops_before_the_next_midnight()
    {
        var db = new FakeDb();
        var customers = new CustomerRepository(Services(Server + ";Database=ZensaRo", "ACME", db).GetRequiredService<AppDbContext>());

        await Record.ExceptionAsync(() => customers.GetCustomerListAsync(new CustomerListFilter
        {
            CustomerListOpeningType = default, BalanceDate = new DateTime(2026, 1, 20, 15, 0, 0), BalanceType = "B"
        }, 1, 20));

        // The first command is the count query, where the cut-off is checked.
        var count = db.Commands[0];
        var cutOff = count.Parameters.Single(x => x.Value is DateTime);
        // Any time on the 20th, here 15:00, moves the cut-off to midnight of the 21st.
        Assert.Equal(new DateTime(2026, 1, 21), cutOff.Value);
        // With a strict less-than the whole of the 20th is counted and nothing of the 21st.
        Assert.Contains("[Tarih] < " + cutOff.ParameterName, count.Sql);
    }

    [Fact]
    public async Task Customer_selection_list_pages_in_account_order()
    {
        // The count query answers 45, and a second command follows; that one is checked.
        var db = new FakeDb { Answers = { ("Count", 45) } };
        var customers = new CustomerRepository(Services(Server + ";Database=ZensaRo", "ACME", db).GetRequiredService<AppDbContext>());

        await Record.ExceptionAsync(() => customers.GetCustomerListAsync(new CustomerListFilter { CustomerListOpeningType = ZensaRo.Domain.Enum.CustomerListOpeningType.EtkinlestirilmisSecime }, 2, 20));

        // Ordering by the account id column, under whatever table alias, gives offset paging a
        // fixed row order.
        Assert.Matches(@"ORDER BY \[\w+\]\.\[CariID\]", db.Commands[1].Sql);
    }

    [Fact]
    public async Task Domain_events_go_out_once_when_the_same_context_dispatches_again()
    {
        var context = Services(Server + ";Database=ZensaRo", "ACME").GetRequiredService<AppDbContext>();
        var account = new ZensaRo.Domain.Entities.Account();
        account.AddDomainEvent(new ZensaRo.Domain.Events.Accounts.AccountRegisteredEvent(account));
        context.Attach(account);
        var publisher = new RecordingPublisher();

        // The same context dispatches twice; the second pass must find nothing left to publish.
        await publisher.DispatchDomainEvents(context);
        await publisher.DispatchDomainEvents(context);

        // One event was added, so exactly one notification goes out.
        Assert.Single(publisher.Published);
    }

    [Fact]
    public async Task Scale_barcode_settings_are_replaced_in_one_committed_transaction()
    {
        var db = new FakeDb();
        // Resolved from the container so the repository uses the context that carries the
        // interceptor.
        var repository = Services(Server + ";Database=ZensaRo", "ACME", db).GetRequiredService<ZensaRo.Domain.Repositories.IGeneralRepository>();

        Assert.True(await repository.ProcessedAllSettings(new AllSettingsDto
        {
            SystemSettings = new() { new() }, InvoiceModuleSettings = new() { new() }, ScaleSettingsDtos = new() { new(), new() }
        }, "u"));
        // Exactly one commit: the delete and every insert go through one transaction.
        Assert.Equal(1, db.Commits);
        // The delete of the old group codes must run inside that transaction, so a failed insert
        // cannot leave the table emptied.
        Assert.True(db.Commands.Single(c => c.Sql.StartsWith("DELETE FROM GrupKodlari")).InTransaction);
        // One insert per scale setting, two here.
        Assert.Equal(2, db.Commands.Count(c => c.Sql.StartsWith("INSERT INTO GrupKodlari")));
    }

    /// <summary>
    /// Records every notification in arrival order and handles none.
    /// </summary>
    private sealed class RecordingPublisher : IPublisher
    {
        public readonly List<object> Published = new();
        public Task Publish(object notification, CancellationToken ct = default) { Published.Add(notification); return Task.CompletedTask; }
        public Task Publish<TNotification>(TNotification notification, CancellationToken ct = default) where TNotification : INotification { Published.Add(notification!); return Task.CompletedTask; }
    }

    /// <summary>Stands in for SQL Server: opens nothing, records each command and answers the n-th with the n-th of Answers (one column,
    /// one row) and the rest with no rows; transactions only count commits.</summary>
    public sealed class FakeDb : DbCommandInterceptor, IDbConnectionInterceptor, IDbTransactionInterceptor
    {
        /// <summary>
        /// One entry per executed command, in execution order: its text, its parameters as
        /// SqlParameter, and whether it had a transaction.
        /// </summary>
        public readonly List<(string Sql, List<SqlParameter> Parameters, bool InTransaction)> Commands = new();
        /// <summary>
        /// Incremented per commit; rollbacks are not counted.
        /// </summary>
        public int Commits;
        /// <summary>
        /// Answers[i] answers the (i+1)-th recorded command.
        /// </summary>
        public readonly List<(string Column, object Value)> Answers = new();

        /// <summary>
        /// Creation is suppressed with a FakeCommand, so no SqlCommand bound to a real connection
        /// is made.
        /// </summary>
        public override InterceptionResult<DbCommand> CommandCreating(CommandCorrelatedEventData e, InterceptionResult<DbCommand> r) => InterceptionResult<DbCommand>.SuppressWithResult(new FakeCommand());
        /// <summary>
        /// The cast holds because FakeCommand's parameter collection comes from a SqlCommand.
        /// </summary>
        private void Add(DbCommand c) => Commands.Add((c.CommandText, c.Parameters.Cast<SqlParameter>().ToList(), c.Transaction != null));
        /// <summary>
        /// Opening is suppressed in both the sync and async forms, so nothing reaches the network.
        /// </summary>
        public InterceptionResult ConnectionOpening(DbConnection c, ConnectionEventData e, InterceptionResult r) => InterceptionResult.Suppress();
        public ValueTask<InterceptionResult> ConnectionOpeningAsync(DbConnection c, ConnectionEventData e, InterceptionResult r, CancellationToken ct = default) => new(InterceptionResult.Suppress());
        public override ValueTask<InterceptionResult<DbDataReader>> ReaderExecutingAsync(DbCommand c, CommandEventData e, InterceptionResult<DbDataReader> r, CancellationToken ct = default)
        {
            Add(c);
            var table = new DataTable();
            // Commands.Count already includes this command, so the third one gets Answers[2]; once
            // Answers runs out the table has no columns and no rows.
            if (Commands.Count <= Answers.Count) { var (column, value) = Answers[Commands.Count - 1]; table.Columns.Add(column, value.GetType()); table.Rows.Add(value); }
            return new(InterceptionResult<DbDataReader>.SuppressWithResult(table.CreateDataReader()));
        }
        /// <summary>
        /// Non-queries are recorded and report one affected row.
        /// </summary>
        public override ValueTask<InterceptionResult<int>> NonQueryExecutingAsync(DbCommand c, CommandEventData e, InterceptionResult<int> r, CancellationToken ct = default)
        { Add(c); return new(InterceptionResult<int>.SuppressWithResult(1)); }
        /// <summary>
        /// A FakeTransaction over the same connection is handed back, so later commands still
        /// record InTransaction as true.
        /// </summary>
        public ValueTask<InterceptionResult<DbTransaction>> TransactionStartingAsync(DbConnection c, TransactionStartingEventData e, InterceptionResult<DbTransaction> r, CancellationToken ct = default)
            => new(InterceptionResult<DbTransaction>.SuppressWithResult(new FakeTransaction(c)));
        /// <summary>
        /// The commit is counted, then suppressed.
        /// </summary>
        public ValueTask<InterceptionResult> TransactionCommittingAsync(DbTransaction t, TransactionEventData e, InterceptionResult r, CancellationToken ct = default)
        { Commits++; return new(InterceptionResult.Suppress()); }
        /// <summary>
        /// A rollback is only suppressed, so Commits stays 0 for a batch that rolled back.
        /// </summary>
        public ValueTask<InterceptionResult> TransactionRollingBackAsync(DbTransaction t, TransactionEventData e, InterceptionResult r, CancellationToken ct = default) => new(InterceptionResult.Suppress());

        private sealed class FakeCommand : DbCommand
        {
            public override string CommandText { get; set; } = "";
            public override int CommandTimeout { get; set; }
            public override CommandType CommandType { get; set; }
            public override bool DesignTimeVisible { get; set; }
            public override UpdateRowSource UpdatedRowSource { get; set; }
            protected override DbConnection? DbConnection { get; set; }
            /// <summary>
            /// Taking SqlCommand's collection means parameters added here are SqlParameter objects
            /// that Add can cast.
            /// </summary>
            protected override DbParameterCollection DbParameterCollection { get; } = new SqlCommand().Parameters;
            protected override DbTransaction? DbTransaction { get; set; }
            public override void Cancel() { }
            public override int ExecuteNonQuery() => 1;
            public override object? ExecuteScalar() => null;
            public override void Prepare() { }
            protected override DbParameter CreateDbParameter() => new SqlParameter();
            protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior) => new DataTable().CreateDataReader();
        }

        /// <summary>
        /// Commit and Rollback do nothing, since the interceptor suppresses those calls;
        /// IsolationLevel reports read committed.
        /// </summary>
        private sealed class FakeTransaction(DbConnection connection) : DbTransaction
        {
            public override IsolationLevel IsolationLevel => IsolationLevel.ReadCommitted;
            protected override DbConnection DbConnection => connection;
            public override void Commit() { }
            public override void Rollback() { }
        }
    }
}
