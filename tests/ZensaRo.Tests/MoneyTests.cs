/*
 * Bank, cash box and currency jobs through the API with an admin token, checked at the
 * SQL Server seam: the procedure and the request's value reach the real repository (CustomerTests'
 * pass-through recorder) quickly. Bank movement branches decided before the database, by message.
 */
using System.Diagnostics;
using System.Globalization;
using System.Reflection;
using System.Security.Claims;
using System.Text;
using System.Text.Json;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.TestHost;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using ZensaRo.Application.Features.Bank.BulkCheckPromissoryNote;
using ZensaRo.Application.Features.Bank.CheckNoteTransactions;
using ZensaRo.Application.Models.Authority.Dtos;
using ZensaRo.Application.Services;
using ZensaRo.Domain.Common;
using ZensaRo.Domain.Entities.Case;
using ZensaRo.Domain.Interfaces;
using ZensaRo.Domain.Repositories;
using ZensaRo.Persistence;
using ZensaRo.Persistence.Common;

namespace ZensaRo.Tests;

[Collection("api")]
public class MoneyTests(ApiFactory factory)
{
    private static HttpClient? recording;

    // Calls a job on a host whose repository is the real one behind the recorder; returns the reply body.
    public static async Task<string> CallRecorded(ApiFactory api, string role, string method, string url, string? json)
    {
        recording ??= api.WithWebHostBuilder(b => b.ConfigureTestServices(s => s.AddScoped<IStoredProcedureRepository>(sp =>
            CustomerTests.SpRecorder.Wrap(ActivatorUtilities.CreateInstance<StoredProcedureRepository>(sp))))).CreateClient();
        CustomerTests.SpRecorder.Calls.Clear();
        var request = new HttpRequestMessage(new HttpMethod(method), url) { Content = json == null ? null : new StringContent(json, Encoding.UTF8, "application/json") };
        request.Headers.Authorization = new("Bearer", api.Token("admin", "01", role));
        var watch = Stopwatch.StartNew();
        var text = await (await recording.SendAsync(request)).Content.ReadAsStringAsync();
        Assert.True(watch.Elapsed < TimeSpan.FromSeconds(20), $"{url} took {watch.Elapsed}");
        Assert.Equal("ZensaRo", await recording.GetStringAsync("/")); // host still answers
        return text;
    }

    // The procedure reached the repository, with key (plain, @-named, ParamSpec or anonymous member) = value.
    public static void AssertSent(string proc, string? key, string? value) => Assert.Contains(CustomerTests.SpRecorder.Calls, c =>
    {
        if (c.Proc != proc || key == null) return c.Proc == proc;
        var v = c.Args is System.Collections.IDictionary d ? d[key] ?? d["@" + key] : c.Args?.GetType().GetProperty(key)?.GetValue(c.Args);
        return Convert.ToString(v is ParamSpec p ? p.Value : v, CultureInfo.InvariantCulture) == value;
    });

    [Theory]
    [InlineData("Banka", "Bank/GetBanks", "p_BankalariGetir", null, null)]
    [InlineData("Banka", "Bank/GetBankAccountInformation?ID=7", "p_BankaHesapBilgisi", "ID", "7")]
    [InlineData("Banka", "Bank/GetBankHEVTransactions?AccountId=7", "p_BankaHEVHareketleri", "HesapID", "7")]
    [InlineData("Banka", "Bank/GetCheckBillList?OperationType=Portfoy,Ciro&ChequeType=Cek", "p_CekSenetListesi", "IslemTuru", "'Portfoy','Ciro'")]
    [InlineData("Kasa", "Case/GetCaseCode?ID=7", "p_KasaGetir", "ID", "7")]
    [InlineData("Kasa", "Case/GetCaseTransactionList?CashDeskID=7", "p_KasaHareketListesi", "KasaKod", "7")]
    [InlineData("Kasa", "Case/GetCaseTransactionList?CashDeskID=7&CreatedBy=ali", "p_KasaHareketListesi", "KaydedenKullanici", "ali")] // admin filters by creator
    [InlineData("Banka", "Bank/GetBankActionReport?CreatedBy=ali", "p_BankaHareketListesi", "KayitYapanKullanici", "ali")] // admin filters by creator
    [InlineData("Kasa", "Case/GetCaseGeneralStatusReport", "pr_KasaGenelDurumRaporu", null, null)]
    [InlineData("Doviz", "Currency/GetCurrency", "p_Dovizler", null, null)]
    [InlineData("Doviz", "Currency/GetDailyRate?Tarih=2024-01-02", "p_GunlukKurGetir", "Tarih", "01/02/2024 00:00:00")]
    public async Task Job_sends_its_procedure_to_the_database(string role, string url, string proc, string? key, string? value)
    {
        await CallRecorded(factory, role, "GET", "api/" + url, null);
        AssertSent(proc, key, value);
    }

    // The reply envelope as (success, errors).
    private static async Task<(bool Success, string?[] Errors)> Body(HttpResponseMessage response)
    {
        using var doc = JsonDocument.Parse(await response.Content.ReadAsStringAsync());
        var errors = doc.RootElement.GetProperty("errors");
        return (doc.RootElement.GetProperty("success").GetBoolean(), errors.ValueKind == JsonValueKind.Array ? errors.EnumerateArray().Select(e => e.GetString()).ToArray() : []);
    }

    [Theory]
    [InlineData("{\"operation\":\"Kaydet\",\"amount\":5}", false, "Lütfen bir hesap seçiniz.")]
    [InlineData("{\"operation\":\"Kaydet\",\"account_id\":3,\"amount\":0}", false, "Tutar sıfır olamaz.")]
    [InlineData("{\"operation\":\"Kaydet\",\"account_id\":3,\"amount\":5,\"transaction_type\":\"Kasa\"}", false, "Kasa seçimi yapmadan kayıt işlemi yapamazsınız.")]
    [InlineData("{\"operation\":\"Sil\",\"id\":1,\"type2\":\"HEV\"}", false, "Banka Havale/EFT kayıtları sadece ilgili işlem sayfasından silinebilir.")]
    [InlineData("{\"operation\":\"Vazgec\"}", true, null)]
    public async Task Bank_movement_branches_decided_before_the_database(string json, bool success, string? error)
    {
        var response = await factory.ClientWithToken("admin", "01", "Banka").PostAsync("api/Bank/BankTransactions", new StringContent(json, Encoding.UTF8, "application/json"));
        var body = await Body(response);
        Assert.Equal(success, body.Success);
        if (error != null) Assert.Contains(error, body.Errors);
    }

    // The non-term account list hands its flag to SqlClient as a parameter that provider takes.
    [Fact]
    public async Task Vadesiz_account_list_reaches_the_database_with_its_flag()
    {
        var seam = await SeamGet("Banka", "api/Bank/GetBankAccountsFullWithVadesiz?Vadesiz=true");
        Assert.Equal("p_BankaHesaplariGetir_Full_Vadesiz @Vadesiz", seam.Sql);
        Assert.Equal(true, seam.Sent!["@Vadesiz"]);
    }

    // An account's transaction list works its balance column out in the query, the moves in less the moves out.
    [Fact]
    public async Task Bank_account_transactions_sum_the_account_balance()
    {
        var seam = await SeamGet("MobilRaporlama", "api/PreAccountingReport/BankAccountTransactions?AccountId=7");
        Assert.Contains("SUM(CASE", seam.Sql);
        Assert.Contains("N'C' THEN -", seam.Sql);
    }

    // Sends a GET through CustomerTests.SqlSeam, which keeps the first command the database would get.
    async Task<CustomerTests.SqlSeam> SeamGet(string role, string url)
    {
        var seam = new CustomerTests.SqlSeam();
        var client = factory.WithWebHostBuilder(b => b.ConfigureTestServices(s => s.ConfigureDbContext<AppDbContext>(o => o.AddInterceptors(seam)))).CreateClient();
        client.DefaultRequestHeaders.Authorization = new("Bearer", factory.Token("admin", "01", role));
        var text = await (await client.GetAsync(url)).Content.ReadAsStringAsync();
        Assert.True(seam.Sql != null, text);
        return seam;
    }

    // The cheque and note list answers a date it cannot read with its own error, not a crash.
    [Fact]
    public async Task Check_note_list_refuses_a_date_it_cannot_read()
    {
        var response = await factory.ClientWithToken("admin", "01", "MobilRaporlama").GetAsync("api/PreAccountingReport/CheckPromissoryNoteList?StartDate=32.01.2026&EndDate=31.01.2026");
        var body = await Body(response);
        Assert.False(body.Success);
        Assert.Equal(["Invalid date format."], body.Errors);
    }

    // The test module's cash transfer: a movement save that fails rolls back the old rows it deleted.
    [Fact]
    public async Task Test_case_transfer_with_a_failed_save_commits_nothing()
    {
        CustomerTests.Fake.Rows.Clear();
        CustomerTests.Fake.Rows["p_KasaHareketiKaydet"] = null;
        CustomerTests.Fake.Committed = null;
        var text = await CustomerTests.Fake.Call(factory, "POST", "Test/CreateCaseTransferMovements", "{\"from_case_id\":1,\"to_case_id\":2,\"transaction_date\":\"2024-01-02\",\"amount\":5,\"guid_id\":\"6f1c2a3b-0000-4000-8000-000000000001\"}");
        Assert.Matches("\"success\":\\s*false", text);
        Assert.False(CustomerTests.Fake.Committed);
    }

    // A bulk note batch whose account movement fails rolls back the note and its transaction row.
    [Fact]
    public async Task Bulk_note_batch_with_a_failed_save_commits_nothing()
    {
        var rows = CustomerTests.Fake.Rows;
        rows.Clear();
        rows["p_CekSenetBordroNoOlustur"] = new() { [""] = "B1" };
        rows["p_CekSenetKaydet"] = new() { [""] = 5m };
        rows["p_CekSenetIslemKaydet"] = new() { [""] = 6m };
        rows["p_CekSenet_CariHareketiKaydet"] = null;
        CustomerTests.Fake.Committed = null;
        var permission = new UserPermissionService();
        permission.SetUserPermissionDto(new UserPermissionDto { CekSenet = true });
        var user = new HttpContextAccessor { HttpContext = new DefaultHttpContext { User = new ClaimsPrincipal(new ClaimsIdentity([new Claim("username", "admin")])) } };
        var res = await new BulkCheckPromissoryNoteRequestHandler(DispatchProxy.Create<IStoredProcedureRepository, CustomerTests.Fake>(), null!, null!, user, permission)
            .Handle(new BulkCheckPromissoryNoteRequest { Quantity = 2, CustomerID = 3, Amount = 10, DueDate = new DateTime(2026, 2, 1) }, default);
        Assert.False(res.Success);
        Assert.False(CustomerTests.Fake.Committed);
    }

    // Serves the cheque and note moves: the document is worth 100, its last move is Last, every write
    // answers id 5 and is kept in Sent.
    public class CheckNotes : DispatchProxy
    {
        public static CekSenetIslemler Last = new();
        public static readonly List<(string Proc, Dictionary<string, object> Args)> Sent = new();
        protected override object? Invoke(MethodInfo? method, object?[]? args)
        {
            if (method!.Name == nameof(IBankRepository.CheckNoteAmount)) return Task.FromResult(100m);
            if (method.Name == nameof(IBankRepository.GetByCheckNoteTransactionAsync)) return Task.FromResult(new List<CekSenetIslemler> { Last });
            Sent.Add(((string)args![0]!, (Dictionary<string, object>)args[1]!));
            return Task.FromResult(new StoredProcedureResult<decimal> { Data = [5m] });
        }

        public static async Task<List<(string Proc, Dictionary<string, object> Args)>> Move(string status, string type, long? caseId = 2)
        {
            Sent.Clear();
            var permission = new UserPermissionService();
            permission.SetUserPermissionDto(new UserPermissionDto { CekSenet = true, BankaTanimlamaKaydet = true });
            var user = new HttpContextAccessor { HttpContext = new DefaultHttpContext { User = new ClaimsPrincipal(new ClaimsIdentity([new Claim("username", "admin")])) } };
            var res = await new CheckNoteTransactionsRequestHandler(Create<IStoredProcedureRepository, CheckNotes>(), user, permission, Create<IBankRepository, CheckNotes>())
                .Handle(new CheckNoteTransactionsRequest { DocumentStatus = status, TransactionType = type, CustomerId = 3, CheckNoteID = 9, CaseID = caseId, BankID = 4, PayrollNumber = "B1", ID = -1 }, default);
            Assert.True(res.Success, string.Join(" ", res.Errors ?? []));
            return Sent.ToList();
        }
    }

    // A cheque or note taken back to the portfolio from a cash register or bank moves the money the
    // other way from the move that took it there.
    [Theory]
    [InlineData("Kasa", "p_KasaHareketiKaydet", "HareketTipi", "Müşteri Çeki")]
    [InlineData("Kasa", "p_KasaHareketiKaydet", "HareketTipi", "Kendi Çekim")]
    [InlineData("Banka", "p_BankaHareketiKaydet", "GC", "Müşteri Çeki")]
    public async Task Return_to_portfolio_reverses_the_last_move(string last, string proc, string direction, string type)
    {
        var there = (string)(await CheckNotes.Move(last, type)).Single(c => c.Proc == proc).Args[direction];
        CheckNotes.Last = new CekSenetIslemler { EvrakDurumu = last, IslemID = last == "Kasa" ? 2 : 4 };
        var back = (await CheckNotes.Move("Portföy", type)).Single(c => c.Proc == proc).Args[direction];
        Assert.Equal(there == "G" ? "C" : "G", back);
    }

    // A return from a cash register posts to the register the document was in, whichever the request names.
    [Theory]
    [InlineData(7L)]
    [InlineData(null)]
    public async Task Return_to_portfolio_from_a_register_posts_to_that_register(long? caseId)
    {
        CheckNotes.Last = new CekSenetIslemler { EvrakDurumu = "Kasa", IslemID = 2 };
        var sent = await CheckNotes.Move("Portföy", "Müşteri Çeki", caseId);
        Assert.Equal(2, sent.Single(c => c.Proc == "p_KasaHareketiKaydet").Args["KasaID"]);
    }
}
