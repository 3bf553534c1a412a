/*
 * Customer jobs through the API as joined: each reaches SQL Server, which is
 * absent here, with the procedure and parameter its handler builds (seen by a pass-through recorder
 * on the real stored-procedure repository), and comes back quickly with the program's own error
 * while the host keeps running; the top-creditors paging rules refuse bad input before the database.
 * Where a job's answer depends on what the database gives back, Fake answers for the repositories.
 */
using System.Collections.Concurrent;
using System.Data.Common;
using System.Net;
using System.Reflection;
using Microsoft.AspNetCore.TestHost;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Diagnostics;
using Microsoft.Extensions.DependencyInjection;
using ZensaRo.Domain.Common;
using ZensaRo.Domain.Interfaces;
using ZensaRo.Domain.Repositories;
using ZensaRo.Persistence;

namespace ZensaRo.Tests;

/// <summary>
/// Tests in this collection run one at a time, which the shared static state depends on: Fake.Rows,
/// Fake.Committed, the Fake client and SpRecorder.Calls.
/// </summary>
[Collection("api")]
public class CustomerTests(ApiFactory api)
{
    /// <summary>
    /// Wraps a given stored-procedure repository, keeping each call's procedure name and its second
    /// argument unformatted, then forwards the call.
    /// </summary>
    public class SpRecorder : DispatchProxy
    {
        /// <summary>
        /// Static because DispatchProxy creates the instance itself. Args is the object passed, or
        /// null when the call had only one argument.
        /// </summary>
        public static readonly ConcurrentQueue<(string Proc, object? Args)> Calls = new();
        object _inner = null!;
        /// <summary>
        /// _inner is set before the proxy is returned, so no call can reach Invoke without it.
        /// </summary>
        public static IStoredProcedureRepository Wrap(IStoredProcedureRepository inner)
        {
            var proxy = Create<IStoredProcedureRepository, SpRecorder>();
            ((SpRecorder)(object)proxy)._inner = inner;
            return proxy;
        }
        protected override object? Invoke(MethodInfo? method, object?[]? args)
        {
            // Noted only when the first argument is a string.
            if (args is { Length: > 0 } && args[0] is string proc) Calls.Enqueue((proc, args.Length > 1 ? args[1] : null));
            return method!.Invoke(_inner, args);
        }
    }

    // Stands in for the repositories where SQL Server would answer: Rows[proc] is the one row a procedure
    // gives (null: the call fails; absent: no rows), a transaction commits when its operation returns,
    // and any other repository call answers an empty result.
    public class Fake : DispatchProxy
    {
        /// <summary>
        /// Keyed by procedure name. A null value gives a failed result with an empty list. A
        /// dictionary gives one row, with keys naming properties of the row type, or, under a key
        /// such as "", a single scalar value. A missing key gives the default-built result.
        /// </summary>
        public static readonly Dictionary<string, Dictionary<string, object>?> Rows = new();
        /// <summary>
        /// Null until a transaction runs. It then becomes true if the operation's task completed
        /// successfully and false if it faulted or was canceled.
        /// </summary>
        public static bool? Committed;
        /// <summary>
        /// Built once and reused by every test, so the repository overrides are fixed when it is
        /// first used.
        /// </summary>
        static HttpClient? client;
        protected override object? Invoke(MethodInfo? method, object?[]? args)
        {
            if (method!.Name == nameof(IStoredProcedureRepository.ExecuteInTransactionAsync))
            {
                // The transaction's operation is the first argument. It is invoked with one null
                // argument, and the Task it returns is the work.
                var operation = (Task)((Delegate)args![0]!).DynamicInvoke([null])!;
                // Blocks until the operation ends, recording whether it succeeded. The original
                // task is then returned so the handler still sees any failure.
                Committed = operation.ContinueWith(t => t.IsCompletedSuccessfully).Result;
                return operation;
            }
            // A non-generic Task has no generic arguments, which leaves type null and gives a
            // completed task.
            var type = method.ReturnType.GetGenericArguments().FirstOrDefault();
            if (type == null) return Task.CompletedTask;
            // string has no parameterless constructor, so a Task<string> answers null; other types
            // are built empty.
            var value = type == typeof(string) ? null : Activator.CreateInstance(type);
            // Rows apply only to StoredProcedureResult<T> answers whose procedure, the first
            // argument, has an entry.
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(StoredProcedureResult<>) && Rows.TryGetValue((string)args![0]!, out var row))
            {
                var t = type.GetGenericArguments()[0];
                var data = (System.Collections.IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(t))!;
                // For a class row, an item is created and each key is set as a property of that
                // name, so every key must name a property of T.
                if (row != null && t.IsClass && t != typeof(string))
                {
                    var item = Activator.CreateInstance(t);
                    foreach (var (name, v) in row) t.GetProperty(name)!.SetValue(item, v);
                    data.Add(item);
                }
                else if (row != null) data.Add(Convert.ChangeType(row.Values.First(), t));
                type.GetProperty("Data")!.SetValue(value, data);
                // Data is set even for a null row, to an empty list; IsSuccess is false only when
                // the row is null.
                type.GetProperty("IsSuccess")!.SetValue(value, row != null);
            }
            return typeof(Task).GetMethod(nameof(Task.FromResult))!.MakeGenericMethod(type).Invoke(null, [value]);
        }

        /// <summary>
        /// Sends with an admin token for company "01" holding Cari, Stok and Kasa, and returns the
        /// body text whatever the status. The stored-procedure, customer and bank repositories are
        /// all Fakes.
        /// </summary>
        public static async Task<string> Call(ApiFactory api, string method, string action, string? json)
        {
            client ??= api.WithWebHostBuilder(b => b.ConfigureTestServices(s => s
                .AddScoped(_ => Create<IStoredProcedureRepository, Fake>()).AddScoped(_ => Create<ICustomerRepository, Fake>()).AddScoped(_ => Create<IBankRepository, Fake>()))).CreateClient();
            var request = new HttpRequestMessage(new HttpMethod(method), "api/" + action) { Content = json == null ? null : new StringContent(json, System.Text.Encoding.UTF8, "application/json") };
            // The header is set on the request itself, leaving the shared client unchanged.
            request.Headers.Authorization = new("Bearer", api.Token("admin", "01", "Cari", "Stok", "Kasa"));
            return await (await client.SendAsync(request)).Content.ReadAsStringAsync();
        }
    }

    [Theory] // the account's stored password stays out of the card answers
    [InlineData("Customer/GetCustomer?CustomerCode=C1", "p_CariGetir")]
    [InlineData("Customer/GetCustomerWithCustomerID?Id=7", "p_CariGetirID")]
    [InlineData("Customer/GetCustomerGeneralInformation?ID=7", "p_CariGenelBilgileriGetir")]
    public async Task Card_answers_leave_the_stored_password_out(string action, string proc)
    {
        // Cleared because Rows is static and would carry entries over from the last test.
        Fake.Rows.Clear();
        // The row holds both the code and a stored password, so the answer can show the first
        // while leaving out the second.
        Fake.Rows[proc] = new() { ["CariKod"] = "C1", ["Parola"] = "s3cret" };
        var text = await Fake.Call(api, "GET", action, null);
        Assert.Contains("\"C1\"", text);
        Assert.DoesNotContain("s3cret", text);
    }

    /// <summary>
    /// Each row fails one write while the others succeed. The save must then answer success false
    /// and the transaction must not report a successful operation.
    /// </summary>
    [Theory] // cash: a failed write inside the save's transaction fails the save and commits nothing
    [InlineData("Customer/CreateCustomer", "{\"customer_code\":\"C1\",\"notes\":[{\"text\":\"n\"}]}", "p_CariNotlarKaydet")]
    [InlineData("Customer/CustomerTransactionSave", "{\"id\":-1,\"source_customer_id\":7,\"debit_credit\":\"B\",\"amount\":10,\"transaction_date\":\"2024-01-01\",\"document_number\":\"D1\",\"account_id\":3}", "p_CariBankaHareketiKaydet")]
    [InlineData("Customer/CustomerTransactionSave", "{\"id\":-1,\"source_customer_id\":7,\"debit_credit\":\"B\",\"amount\":10,\"transaction_date\":\"2024-01-01\",\"document_number\":\"D1\",\"channel_type\":\"Case\",\"cash_register_id\":2}", "p_KasaHareketiKaydet_Cari")]
    [InlineData("Customer/CustomerTransactionSave", "{\"id\":-1,\"source_customer_id\":7,\"debit_credit\":\"B\",\"amount\":10,\"transaction_date\":\"2024-01-01\",\"document_number\":\"D1\",\"channel_type\":\"Pos\",\"account_id\":3}", "p_BankaHareketiKaydet_Cari")]
    [InlineData("Case/CreateCaseTransferMovements", "{\"from_case_id\":1,\"to_case_id\":2,\"transaction_date\":\"2024-01-02\",\"amount\":5,\"movement_type\":\"C\",\"guid_id\":\"6f1c2a3b-0000-4000-8000-000000000001\"}", "p_KasaHareketiKaydet")]
    [InlineData("Case/CreateCaseTransaction", "{\"cash_register_id\":1,\"amount\":5,\"transaction_type\":\"G\",\"operation_type\":\"Banka\",\"bank_id\":3,\"guid_id\":\"g\"}", "p_KasaBankaHareketiKaydet")]
    public async Task A_failed_write_fails_the_save_and_commits_nothing(string action, string body, string failing)
    {
        Fake.Rows.Clear();
        // Successful saves answer id 5 for the account and 11 for movements.
        Fake.Rows["p_CariKaydet"] = new() { [""] = 5m };
        Fake.Rows["p_CariHareketiKaydet"] = new() { [""] = 11m };
        Fake.Rows["p_KasaHareketiKaydet"] = new() { [""] = 11m };
        // Set last so it overrides the entries above. For example, the case transfer row fails
        // p_KasaHareketiKaydet in place of the 11 set just before.
        Fake.Rows[failing] = null;
        // Reset so a value from an earlier test cannot pass. Assert.False on a null Committed
        // fails, so the save must run a transaction.
        Fake.Committed = null;
        var text = await Fake.Call(api, "POST", action, body);
        // \s* allows whitespace after the colon.
        Assert.Matches("\"success\":\\s*false", text);
        Assert.False(Fake.Committed);
    }

    [Fact] // cash: a case transfer sent without a group id is saved under a new one, not the empty id
    public async Task Case_transfer_without_guid_gets_a_new_group_id()
    {
        Fake.Rows.Clear();
        Fake.Rows["p_KasaHareketiKaydet"] = new() { [""] = 11m };
        // The body has no guid_id. The answer must succeed and must not contain Guid.Empty's text.
        var text = await Fake.Call(api, "POST", "Case/CreateCaseTransferMovements", "{\"from_case_id\":1,\"to_case_id\":2,\"transaction_date\":\"2024-01-02\",\"amount\":5,\"movement_type\":\"C\"}");
        Assert.Matches("\"success\":\\s*true", text);
        Assert.DoesNotContain(Guid.Empty.ToString(), text);
    }

    [Fact] // a new account sent with "customer_id": null meets the repeated tax number check too
    public async Task New_account_with_a_null_id_is_checked_for_a_repeated_tax_number()
    {
        Fake.Rows.Clear();
        // The code check answers the single value 3. With customer_id null, the message is
        // expected to show that the account was still checked as new.
        Fake.Rows["p_CariKoduKontrolu"] = new() { [""] = 3 };
        Fake.Rows["p_CariKaydet"] = new() { [""] = 5m };
        var text = await Fake.Call(api, "POST", "Customer/CreateCustomer", "{\"customer_id\":null,\"customer_code\":\"C1\",\"tax_number\":\"1234567890\"}");
        Assert.Contains("Aynı vergi veya TC numarası ile kayıt mevcut.", text);
    }

    /// <summary>
    /// Each row gives the token's role, the request, and optionally a procedure and a parameter
    /// expected to carry "7". Rows with a null procedure only check the failure answer.
    /// </summary>
    [Theory]
    [InlineData("Cari", "GET", "Customer/GetCustomerGeneralInformation?ID=7", null, "p_CariGenelBilgileriGetir", "Id")]              // card
    [InlineData("Cari", "DELETE", "Customer/DeleteCustomerPaymentNote", "{\"id\":7}", "p_CariOdemeNotuSil", "ID")]                   // sub-records
    [InlineData("Cari", "GET", "Customer/GetCustomerBalancesCash?ID=7", null, "p_CariBakiye_Nakit", "ID")]                          // balances
    [InlineData("Cari", "GET", "Customer/GetCustomerTransactionListForExcel?CustomerName=a", null, null, null)]                     // lists (EF)
    [InlineData("Cari", "POST", "Customer/CustomerTransactionSave", "{\"id\":-1,\"source_customer_id\":7,\"debit_credit\":\"B\",\"amount\":10,\"transaction_date\":\"2024-01-01\"}", null, null)] // in a transaction
    [InlineData("Cari", "POST", "Customer/CreateCustomerTransfer", "{\"kaynak_cari\":7,\"hedek_cari\":8,\"ba\":\"B\",\"tutar\":5,\"tarih\":\"2024-01-01\"}", "p_CariVirman", "KaynakCari")]
    [InlineData("Cari", "GET", "Customer/TopCreditorsList?Page=1&PageSize=10", null, null, null)]                                   // EF
    [InlineData("Stok", "GET", "Stock/GetCustomerWithCustomerID?Id=7", null, "p_CariGetirID", "ID")]
    public async Task Job_reaches_the_database_and_answers_with_its_own_error(string role, string method, string action, string? body, string? proc, string? param)
    {
        var text = await MoneyTests.CallRecorded(api, role, method, "api/" + action, body);
        Assert.Matches("\"success\":\\s*false", text);
        // CreateCustomerTransfer's "KaynakCari" takes 7 from kaynak_cari.
        if (proc != null) MoneyTests.AssertSent(proc, param, "7");
    }

    // The company context's first command is caught where it would go to SQL Server (no open, no result).
    internal class SqlSeam : DbConnectionInterceptor, IDbCommandInterceptor
    {
        /// <summary>
        /// Text of the first command only, because ??= keeps the first value.
        /// </summary>
        public string? Sql;
        /// <summary>
        /// The first command's parameters, by name.
        /// </summary>
        public Dictionary<string, object?>? Sent;
        /// <summary>
        /// Suppresses opening, so no connection is tried.
        /// </summary>
        public override ValueTask<InterceptionResult> ConnectionOpeningAsync(DbConnection c, ConnectionEventData e, InterceptionResult r, CancellationToken t = default) => new(InterceptionResult.Suppress());
        ValueTask<InterceptionResult<DbDataReader>> IDbCommandInterceptor.ReaderExecutingAsync(DbCommand c, CommandEventData e, InterceptionResult<DbDataReader> r, CancellationToken t)
        {
            Sql ??= c.CommandText.Trim();
            Sent ??= c.Parameters.Cast<DbParameter>().ToDictionary(p => p.ParameterName, p => p.Value);
            // Every reader command throws; the exception becomes the job's error answer.
            throw new InvalidOperationException("no SQL Server");
        }
    }

    /// <summary>
    /// With CustomerID 0 the signed-in user "admin" must be among the parameters; with 7 the value
    /// 7 must be.
    /// </summary>
    [Theory] // the transaction list's filters reach its SQL: the account (looked up by id), the signed-in user, no parameter left unset
    [InlineData(0, "admin")]
    [InlineData(7, 7)]
    public async Task Transaction_list_sends_its_filters_as_parameters(int customerId, object expected)
    {
        var seam = new SqlSeam();
        // A new client per row, with this row's seam added to the AppDbContext options.
        var client = api.WithWebHostBuilder(b => b.ConfigureTestServices(s => s.ConfigureDbContext<AppDbContext>(o => o.AddInterceptors(seam)))).CreateClient();
        client.DefaultRequestHeaders.Authorization = new("Bearer", api.Token("admin", "01", "Cari"));
        var text = await client.GetStringAsync($"api/Customer/GetCustomerTransactionList?CustomerListOpeningType=CariHareketListesi&CustomerID={customerId}");

        Assert.Matches("\"success\":\\s*false", text);
        // Values are compared with Equals, so a boxed int 7 must meet an int parameter, and the
        // string "admin" a string.
        Assert.Contains(expected, seam.Sent!.Values);
        Assert.DoesNotContain(null, seam.Sent.Values);
    }

    /// <summary>
    /// Refused rows: page -1, page size 0 and page size 1001.
    /// </summary>
    [Theory]
    [InlineData("Page=-1&PageSize=10")]
    [InlineData("Page=1&PageSize=0")]
    [InlineData("Page=1&PageSize=1001")]
    public async Task TopCreditors_paging_rules_refuse_before_the_database(string query)
    {
        // No Fake is installed here, so a 403 shows the refusal came before any database work.
        var res = await api.ClientWithToken("admin", "01", "Cari").GetAsync("api/Customer/TopCreditorsList?" + query);
        Assert.Equal(HttpStatusCode.Forbidden, res.StatusCode); // the ValidationException answer
    }
}
