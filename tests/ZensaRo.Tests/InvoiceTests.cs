/*
 * Invoice jobs through the API up to the SQL Server seam, and the item price calculator's rules.
 */
using System.Data.Common;
using System.Diagnostics;
using System.Net;
using System.Reflection;
using System.Security.Claims;
using System.Text;
using System.Text.Json;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.TestHost;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Diagnostics;
using Microsoft.Extensions.DependencyInjection;
using ZensaRo.Application.Enums;
using ZensaRo.Application.Extensions;
using ZensaRo.Application.Features.Invoice.BatchUpdateProcess;
using ZensaRo.Application.Features.Invoice.BulkDeliveryInvoicingProcess;
using ZensaRo.Application.Models;
using ZensaRo.Application.Models.Authority.Dtos;
using ZensaRo.Application.Models.Invoice.Dtos;
using ZensaRo.Application.Models.Invoice.Entity;
using ZensaRo.Application.Models.Parameter.Entity;
using ZensaRo.Application.Services;
using ZensaRo.Domain.Common;
using ZensaRo.Domain.Entities.Invoice;
using ZensaRo.Domain.Interfaces;
using ZensaRo.Domain.Repositories;
using ZensaRo.Persistence;

namespace ZensaRo.Tests;

[Collection("api")]
public class InvoiceTests(ApiFactory factory)
{
    private async Task<JsonElement> Get(string url)
    {
        var sw = Stopwatch.StartNew();
        var res = await factory.ClientWithToken("admin", "TESTCO", "Fatura").GetAsync("api/Invoice/" + url);
        var text = await res.Content.ReadAsStringAsync();
        Assert.True(res.StatusCode == HttpStatusCode.OK, $"{url}: {(int)res.StatusCode} {text}");
        Assert.True(sw.Elapsed < TimeSpan.FromSeconds(20), $"{url} took {sw.Elapsed}");
        return JsonDocument.Parse(text).RootElement;
    }

    // No SQL Server here: each job is checked at that seam, the procedure and the request's value
    // reaching the real repository (see MoneyTests.CallRecorded), quickly.
    [Theory]
    [InlineData("InvoiceRegistrationProcessing", """{"islem":"Kaydet","fat_islem":"AlisFaturasi","customer_id":7,"invoice_item_dtos":[{}]}""", "p_StokParametreleri", "Modul", "AlisFaturasi")]
    [InlineData("GetInvoiceInformation?InvoiceID=7", null, "p_fat_FaturaUstBilgiGetir", "FaturaID", "7")]
    [InlineData("ItemPriceCalculation", """{"items":[{"fat_islem":"AlisIrsaliyesi","quantity":1,"unit_price":10}]}""", "p_StokParametreleri", "Modul", "AlisIrsaliyesi")]
    [InlineData("CustomerAgingInvoiceLockTransaction", """{"customer_id":7,"include_closed":false}""", "pr_YaslandirmaRaporu", "CariID", "7")]
    public async Task Job_sends_its_procedure_to_the_database(string url, string? body, string proc, string key, string value)
    {
        await MoneyTests.CallRecorded(factory, "Fatura", body == null ? "GET" : "POST", "api/Invoice/" + url, body);
        MoneyTests.AssertSent(proc, key, value);
    }

    [Fact]
    public async Task Type_catalogs_are_built_without_a_database()
    {
        var types = await Get("GetInvoiceTypes?InvoiceTransactionTypes=SatisFaturasi");
        Assert.True(types.GetProperty("success").GetBoolean(), types.ToString());
        var list = types.GetProperty("data").GetProperty("invoice_types").EnumerateArray().Select(x => x.GetString()).ToList();
        Assert.Equal("Fatura", list[0]);
        Assert.Equal(11, list.Count);
        var tr = await Get("GetInvoiceTransactionTypes");
        Assert.True(tr.GetProperty("success").GetBoolean(), tr.ToString());
    }

    // Figures worked out by hand; decimals = the stock parameter OndalikFiyat the handlers hand over.
    [Theory]
    [InlineData(3, 3.335, false, 20, 0, 0, 0, 0, 2, 10.01, 10.01, 2.00, 12.01)]   // VAT excluded, rounded to 2
    [InlineData(3, 3.335, false, 20, 0, 0, 0, 0, 3, 10.005, 10.005, 2.001, 12.006)] // same at 3 places
    [InlineData(1, 100, true, 20, 0, 0, 0, 0, 2, 83.33, 83.33, 16.67, 100.00)]   // VAT included: 100/1.2
    [InlineData(2, 50, false, 20, 10, 5, 1, 0, 2, 100, 84.5, 16.90, 101.40)]     // 10% then 5% of 90, then 1
    [InlineData(1, 100, false, 20, 0, 0, 0, 25, 2, 100, 100, 25, 150)]           // ÖTV 25 joins the VAT base
    public void Calculator_rules(double qty, double price, bool vatIncl, double vat, double d1, double d2, double a3, double otv,
        int decimals, double exclVat, double discounted, double vatAmount, double net)
    {
        var s = new StokFiyatHesaplayici { OndalikBasamakSayisi = decimals }.HesaplaFiyat(new FiyatHesaplamaParametreleri
        {
            Miktar = (decimal)qty, BirimFiyat = (decimal)price, KdvDahil = vatIncl, KdvOrani = (decimal)vat,
            IskontoOrani1 = (decimal)d1, IskontoOrani2 = (decimal)d2, IskontoTutari3 = (decimal)a3, OtvOrani = (decimal)otv
        });
        Assert.Equal((decimal)exclVat, s.KdvsizTutar);
        Assert.Equal((decimal)discounted, s.IndirimliTutar);
        Assert.Equal((decimal)vatAmount, s.KdvTutari);
        Assert.Equal((decimal)net, s.NetTutar);
    }

    [Fact]
    public void Calculator_withholding_takes_its_share_of_vat()
    {
        var s = new StokFiyatHesaplayici().HesaplaFiyat(new FiyatHesaplamaParametreleri
        { Miktar = 1, BirimFiyat = 100, KdvDahil = false, KdvOrani = 20, TevkifatPay = 5, TevkifatPayda = 10 });
        Assert.Equal(10m, s.TevkifatKdv);
        Assert.Equal(10m, s.SaticiKdv);
        Assert.Equal(110m, s.NetTutar);
    }

    // Both forms total the same lines alike: 2×100 and 150, 10 % off, VAT 20 %, half withheld.
    [Theory]
    [InlineData("ItemPriceCalculation")]
    [InlineData("BatchUpdateItemPriceCalculation")]
    public async Task Price_totals_take_the_net_after_discount(string url)
    {
        const string line = """{"unit_price":100,"is_vat_included":false,"discount_rate1":10,"withholding_numerator":5,"withholding_denominator":10""";
        var res = await factory.ClientWithToken("admin", "01", "Fatura").PostAsync("api/Invoice/" + url,
            new StringContent($$"""{"items":[{{line}},"quantity":2},{{line.Replace("100", "150")}}}]}""", Encoding.UTF8, "application/json"));
        var data = JsonDocument.Parse(await res.Content.ReadAsStringAsync()).RootElement.GetProperty("data");
        Assert.Equal(315m, data.GetProperty("sub_total").GetDecimal());
        Assert.Equal(346.5m, data.GetProperty("grand_total").GetDecimal());
    }

    // Serves the batch update one stored invoice line: 1 × 100, VAT 20 % excluded, nothing else; no stock parameters.
    public class OneLineInvoice : DispatchProxy
    {
        protected override object? Invoke(MethodInfo? method, object?[]? args)
        {
            var line = new TaksitliFaturaIptalKalem { KdvDahil = "Hariç" };
            foreach (var p in typeof(TaksitliFaturaIptalKalem).GetProperties().Where(p => p.PropertyType == typeof(decimal?))) p.SetValue(line, 0m);
            (line.Miktar, line.Fiyat, line.Kdv, line.Kur) = (1m, 100m, 20m, 1m);
            return args![0] switch
            {
                "p_fat_FaturaUstBilgiGetir" => Task.FromResult(new StoredProcedureResult<FaturaBilgileri> { Data = [new FaturaBilgileri()] }),
                "p_fat_NewFaturaSatirlariGetir" => Task.FromResult((new List<TaksitliFaturaIptalKalem> { line }, new List<TaksitliFaturaIptalKalem2>())),
                _ => Task.FromResult(new StoredProcedureResult<Parametre>())
            };
        }
    }

    // Batch update: with half the VAT withheld, the VAT payable is what is left of it, as in the grand total.
    [Fact]
    public async Task Batch_update_pays_the_vat_left_after_withholding()
    {
        var permission = new UserPermissionService();
        permission.SetUserPermissionDto(new UserPermissionDto { Fatura = true });
        var res = await new BatchUpdateProcessRequestHandler(DispatchProxy.Create<IStoredProcedureRepository, OneLineInvoice>(), permission)
            .Handle(new BatchUpdateProcessRequest { InvoiceID = "7", WithholdingShare = 5, WithholdingDenominator = 10 }, default);
        Assert.True(res.Success, string.Join(" ", res.Errors ?? []));
        Assert.Equal((20m, 10m, 10m, 110m), (res.Data.Data.CalculatedVat, res.Data.Data.WithholdingAmount, res.Data.Data.PayableVat, res.Data.Data.GrandTotal));
    }

    // Stops the company context where it would reach SQL Server, keeping the first @FaturaID sent.
    class SqlSeam : DbConnectionInterceptor, IDbCommandInterceptor
    {
        public object? FaturaId;
        public override ValueTask<InterceptionResult> ConnectionOpeningAsync(DbConnection c, ConnectionEventData e, InterceptionResult r, CancellationToken t = default) => new(InterceptionResult.Suppress());
        ValueTask<InterceptionResult<DbDataReader>> IDbCommandInterceptor.ReaderExecutingAsync(DbCommand c, CommandEventData e, InterceptionResult<DbDataReader> r, CancellationToken t)
        {
            FaturaId ??= c.Parameters["@FaturaID"].Value;
            throw new InvalidOperationException("no SQL Server");
        }
    }

    // Notes 7 and 8 of one customer make one row "7,8"; its return discount is asked per note.
    [Fact]
    public async Task Grouped_notes_reach_the_database_one_by_one()
    {
        var seam = new SqlSeam();
        var client = factory.WithWebHostBuilder(b => b.ConfigureTestServices(s => s.ConfigureDbContext<AppDbContext>(o => o.AddInterceptors(seam)))).CreateClient();
        client.DefaultRequestHeaders.Authorization = new("Bearer", factory.Token("admin", "01", "Fatura"));
        const string note = """{"customer_id":3,"post_to_customer_transaction":true,"post_to_stock_transaction":true,"post_to_customer_currency_transaction":false,"is_foreign_currency":false,"default_currency_rate":1""";
        var res = await client.PostAsync("api/Invoice/bulkDeliveryInvoicingProcess", new StringContent(
            $$"""{"group_based_on_invoiced_customer":true,"invoice_ag_dtos":[{{note}},"invoice_id":7},{{note}},"invoice_id":8}]}""", Encoding.UTF8, "application/json"));
        Assert.Contains("no SQL Server", await res.Content.ReadAsStringAsync());
        Assert.Equal(7, seam.FaturaId);
    }

    // Serves bulk invoicing its notes: note n has the stock lines Lines[n] and the header text "note n";
    // the stock parameters round prices and totals to Decimals places; every procedure call is kept in Sent and a write answers 1.
    public class DeliveryNotes : DispatchProxy
    {
        public static readonly Dictionary<int, List<BulkInvoice>> Lines = new();
        public static int Decimals = 2;
        public static bool NotesPosted = true;
        public static readonly List<(string Proc, Dictionary<string, object> Args)> Sent = new();
        protected override object? Invoke(MethodInfo? method, object?[]? args)
        {
            var type = method!.ReturnType.GetGenericArguments()[0];
            var value = method.Name == nameof(IInvoiceRepository.GetByBulkInvoiceIdAsync) ? Lines[(int)args![0]!] : Activator.CreateInstance(type);
            if (args is [string proc, Dictionary<string, object> p, ..])
            {
                Sent.Add((proc, p));
                var t = type.GetGenericArguments()[0];
                var data = (System.Collections.IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(t))!;
                if (t == typeof(decimal)) data.Add(1m);
                if (t == typeof(string)) data.Add("F1");
                if (t == typeof(Parametre)) foreach (var name in new[] { "OndalikFiyat", "GenelToplamOndalik" }) data.Add(new Parametre { ParametreAdi = name, Deger = Decimals.ToString() });
                if (t == typeof(FaturaBilgileri)) data.Add(new FaturaBilgileri { Aciklama1 = "note " + p["@FaturaID"], Aciklama2 = "", Aciklama3 = "", Aciklama4 = "", Aciklama5 = "", Aciklama6 = "" });
                type.GetProperty("Data")!.SetValue(value, data);
            }
            return typeof(Task).GetMethod(nameof(Task.FromResult))!.MakeGenericMethod(type).Invoke(null, [value]);
        }

        // A note line of quantity × price at VAT 20 %, every other figure 0.
        public static BulkInvoice Line(string code, decimal quantity, decimal price, string vatIncluded = "Hariç", decimal otv = 0)
        {
            var line = new BulkInvoice { StokKod = code, StokIsim = code, Birim = "Adet", KdvDahil = vatIncluded };
            foreach (var p in typeof(BulkInvoice).GetProperties().Where(p => p.PropertyType == typeof(decimal?))) p.SetValue(line, 0m);
            foreach (var p in typeof(BulkInvoice).GetProperties().Where(p => p.PropertyType == typeof(int?))) p.SetValue(line, 0);
            (line.Miktar, line.Fiyat, line.Kdv, line.Otv) = (quantity, price, 20m, otv);
            return line;
        }

        // Invoices the given notes of customer 3 (posting left to the notes unless NotesPosted is false) as fatTru; the procedure calls made are in Sent.
        public static Task<Response<BulkDeliveryInvoicingProcessResponse>> Run(InvoiceOperation fatTru, bool accumulate, params int[] notes)
        {
            Sent.Clear();
            var permission = new UserPermissionService();
            permission.SetUserPermissionDto(new UserPermissionDto { Fatura = true });
            var user = new HttpContextAccessor { HttpContext = new DefaultHttpContext { User = new ClaimsPrincipal(new ClaimsIdentity([new Claim("username", "admin")])) } };
            return new BulkDeliveryInvoicingProcessRequestHandler(Create<IStoredProcedureRepository, DeliveryNotes>(), permission, Create<IInvoiceRepository, DeliveryNotes>(), user)
                .Handle(new BulkDeliveryInvoicingProcessRequest
                {
                    AccumulateStocks = accumulate, fatTru = fatTru,
                    invoiceAGDtos = notes.Select(n => new InvoiceAGDto { InvoiceId = n, CustomerId = 3, PostToCustomerTransaction = NotesPosted, PostToStockTransaction = true,
                        PostToCustomerCurrencyTransaction = false, IsForeignCurrency = false, DefaultCurrencyRate = 1 }).ToList()
                }, default);
        }

        // Invoices sales delivery notes as Run does, expecting success, and answers the procedure calls made.
        public static async Task<List<(string Proc, Dictionary<string, object> Args)>> Invoice(bool accumulate, params int[] notes)
        {
            var res = await Run(InvoiceOperation.SatisIrsaliyesi, accumulate, notes);
            Assert.True(res.Success, string.Join(" ", res.Errors ?? []));
            return Sent.ToList();
        }
    }

    // Bulk invoicing: each note line is priced and saved on its invoice; with accumulation a second item
    // gets its own line and a repeat of the first adds to its quantity.
    [Theory]
    [InlineData(false, "A:2,B:1,A:3")]
    [InlineData(true, "A:5,B:1")]
    public async Task Bulk_invoicing_saves_the_lines_of_the_notes(bool accumulate, string saved)
    {
        DeliveryNotes.Lines[7] = [DeliveryNotes.Line("A", 2, 10), DeliveryNotes.Line("B", 1, 10), DeliveryNotes.Line("A", 3, 10)];
        var sent = await DeliveryNotes.Invoice(accumulate, 7);
        Assert.Equal(saved, string.Join(",", sent.Where(c => c.Proc == "p_fat_StokHareketiKaydet").Select(c => $"{c.Args["@StokID"]}:{c.Args["@Miktar"]}")));
    }

    // Bulk invoicing: 120 with VAT included holds 20 VAT; 200 with 25 % ÖTV carries 50 ÖTV, then 50 VAT on 250;
    // at 3 decimal places 10.005 carries 2.001 VAT.
    [Theory]
    [InlineData("Dahil", 120, 0, 20, 0, 120)]
    [InlineData("Hariç", 200, 25, 50, 50, 300)]
    [InlineData("Hariç", 10.005, 0, 2.001, 0, 12.006, 3)]
    public async Task Bulk_invoicing_totals_the_taxes_of_its_lines(string vatIncluded, decimal price, decimal otv, decimal vat, decimal otvAmount, decimal grandTotal, int decimals = 2)
    {
        DeliveryNotes.Decimals = decimals;
        DeliveryNotes.Lines[7] = [DeliveryNotes.Line("A", 1, price, vatIncluded, otv)];
        var header = (await DeliveryNotes.Invoice(false, 7)).Single(c => c.Proc == "p_fat_FaturaKaydet").Args;
        Assert.Equal((vat, otvAmount, grandTotal), ((decimal)header["@HesaplananKdv"], (decimal)header["@OtvTutari"], (decimal)header["@GenelToplam"]));
    }

    // Bulk invoicing numbers each invoice with the type it saves it as: sales delivery notes make sales invoices.
    [Theory]
    [InlineData(InvoiceOperation.SatisIrsaliyesi, "SF")]
    [InlineData(InvoiceOperation.AlisIrsaliyesi, "AF")]
    public async Task Bulk_invoicing_numbers_each_invoice_as_its_type(InvoiceOperation fatTru, string type)
    {
        DeliveryNotes.Lines[7] = [DeliveryNotes.Line("A", 1, 10)];
        await DeliveryNotes.Run(fatTru, false, 7);
        Assert.Equal(type, DeliveryNotes.Sent.Single(c => c.Proc == "p_fat_FaturaKaydet").Args["@FaturaTuru"]);
        Assert.Equal(type, DeliveryNotes.Sent.Single(c => c.Proc == "p_fat_FaturaNoOlustur").Args.GetValueOrDefault("@TIP"));
    }

    // Bulk invoicing: a line whose ÖTV the note left empty cannot be totalled, and the request fails before a header is saved.
    [Fact]
    public async Task Bulk_invoicing_saves_no_header_it_could_not_total()
    {
        DeliveryNotes.Lines[7] = [DeliveryNotes.Line("A", 1, 10)];
        DeliveryNotes.Lines[7][0].Otv = null;
        Assert.False((await DeliveryNotes.Run(InvoiceOperation.SatisIrsaliyesi, false, 7)).Success);
        Assert.DoesNotContain(DeliveryNotes.Sent, c => c.Proc == "p_fat_FaturaKaydet");
    }

    // Bulk invoicing: an invoice whose notes were not posted goes to the customer ledger at the lines'
    // quantity-weighted rate, 2 at 30 and 3 at 35 making 33, and its currency total (60 / 30 + 105 / 35) on the side of its total.
    [Theory]
    [InlineData(InvoiceOperation.SatisIrsaliyesi, "@DovizBorc", "@DovizAlacak")]
    [InlineData(InvoiceOperation.AlisIrsaliyesi, "@DovizAlacak", "@DovizBorc")]
    public async Task Bulk_invoicing_posts_the_ledger_at_the_lines_rate(InvoiceOperation fatTru, string side, string otherSide)
    {
        DeliveryNotes.Lines[7] = [DeliveryNotes.Line("A", 2, 10), DeliveryNotes.Line("B", 3, 10)];
        (DeliveryNotes.Lines[7][0].Kur, DeliveryNotes.Lines[7][0].KdvliIndirimliTutar, DeliveryNotes.Lines[7][1].Kur, DeliveryNotes.Lines[7][1].KdvliIndirimliTutar) = (30m, 60m, 35m, 105m);
        DeliveryNotes.NotesPosted = false;
        try { Assert.True((await DeliveryNotes.Run(fatTru, false, 7)).Success); }
        finally { DeliveryNotes.NotesPosted = true; }
        var ledger = DeliveryNotes.Sent.Single(c => c.Proc == "p_fat_CariHareketiKaydet").Args;
        Assert.Equal(33m, ledger["@Kur"]);
        Assert.Equal((5m, 0m), (Convert.ToDecimal(ledger[side]), Convert.ToDecimal(ledger[otherSide])));
    }

    // Bulk invoicing: each invoice's header notes come from its own notes only.
    [Fact]
    public async Task Bulk_invoicing_keeps_each_invoice_to_its_own_notes()
    {
        DeliveryNotes.Lines[7] = [DeliveryNotes.Line("A", 1, 10)];
        DeliveryNotes.Lines[8] = [DeliveryNotes.Line("B", 1, 10)];
        var headers = (await DeliveryNotes.Invoice(false, 7, 8)).Where(c => c.Proc == "p_fat_FaturaKaydet").Select(c => c.Args["@Aciklama1"]);
        Assert.Equal(["note 7", "note 8"], headers);
    }
}
