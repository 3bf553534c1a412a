/*
 * Invoice jobs (42-46) through the API up to the SQL Server seam, and the item price calculator's rules.
 */
using System.Diagnostics;
using System.Net;
using System.Text;
using System.Text.Json;
using ZensaRo.Application.Extensions;

namespace ZensaRo.Tests;

[Collection("api")]
public class InvoiceTests(ApiFactory factory)
{
    private async Task<JsonElement> Call(string method, string url, string? body = null)
    {
        var client = factory.ClientWithToken("admin", "TESTCO", "Fatura");
        var msg = new HttpRequestMessage(new HttpMethod(method), "api/Invoice/" + url);
        if (body != null) msg.Content = new StringContent(body, Encoding.UTF8, "application/json");
        var sw = Stopwatch.StartNew();
        var res = await client.SendAsync(msg);
        var text = await res.Content.ReadAsStringAsync();
        Assert.True(res.StatusCode == HttpStatusCode.OK, $"{url}: {(int)res.StatusCode} {text}");
        Assert.True(sw.Elapsed < TimeSpan.FromSeconds(20), $"{url} took {sw.Elapsed}");
        return JsonDocument.Parse(text).RootElement;
    }

    private static JsonElement Prop(JsonElement e, string name) =>
        e.EnumerateObject().First(p => string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase)).Value;

    // No SQL Server here: each job reaches its procedure or repository and answers with the program's own failure.
    [Theory]
    [InlineData("POST", "InvoiceRegistrationProcessing", """{"islem":1,"fatIslem":0,"CustomerId":1,"FaturaTipi":"SatisFaturasi","FaturaTuru":"Fatura","FaturaNo":"X","invoiceItemDtos":[{}]}""")]
    [InlineData("GET", "GetInvoiceInformation?InvoiceID=1", null)]
    [InlineData("GET", "GetInvoiceLineWithInvoiceID?InvoiceID=1", null)]
    [InlineData("GET", "GetInstallmentInvoiceCancelLines?InvoiceId=1", null)]
    [InlineData("GET", "GetInvoiceList", null)]
    [InlineData("GET", "GetNewInvoiceNumber?Type=SF", null)]
    [InlineData("GET", "GetDocumentNoCounter?Type=FATURANO_SF", null)]
    [InlineData("POST", "DocumentNoCounterUpdate", """{"DocumentNumber":"1","Type":"FATURANO_SF"}""")]
    [InlineData("POST", "InvoiceIssued", """{"InvoiceId":1}""")]
    [InlineData("POST", "ItemPriceCalculation", """{"Items":[{"Quantity":1,"UnitPrice":10,"VatRate":20}]}""")]
    [InlineData("POST", "BatchUpdateItemPriceCalculation", """{"Items":[{"Quantity":1,"UnitPrice":10,"VatRate":20}]}""")]
    [InlineData("POST", "BatchUpdateProcess", """{"InvoiceID":"1"}""")]
    [InlineData("POST", "bulkDeliveryInvoicingProcess", """{}""")]
    [InlineData("POST", "CustomerAgingInvoiceLockTransaction", """{"CustomerID":1,"IncludeClosed":false}""")]
    [InlineData("GET", "GetBulkDeliveryInvoicingList", null)]
    [InlineData("GET", "GetAllDocumentReport", null)]
    public async Task Job_stops_at_sql_server_with_own_error(string method, string url, string? body)
    {
        var r = await Call(method, url, body);
        Assert.False(Prop(r, "success").GetBoolean(), r.ToString());
        Assert.NotEmpty(Prop(r, "errors").EnumerateArray());
    }

    [Fact]
    public async Task Type_catalogs_are_built_without_a_database()
    {
        var types = await Call("GET", "GetInvoiceTypes?InvoiceTransactionTypes=SatisFaturasi");
        Assert.True(Prop(types, "success").GetBoolean(), types.ToString());
        var list = Prop(Prop(types, "data"), "invoiceTypes").EnumerateArray().Select(x => x.GetString()).ToList();
        Assert.Equal("Fatura", list[0]);
        Assert.Equal(11, list.Count);
        var tr = await Call("GET", "GetInvoiceTransactionTypes");
        Assert.True(Prop(tr, "success").GetBoolean(), tr.ToString());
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
}
