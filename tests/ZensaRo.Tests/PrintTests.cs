/*
 * Print and design jobs through the API with a minted token: with no SQL Server each answers with
 * its own error quickly; rules the handlers check first refuse before any database call; the print
 * service health check runs end to end against the stand-in in stubs/PrintService.
 */
using System.Diagnostics;
using System.Reflection;
using System.Text;
using Microsoft.AspNetCore.Http;
using ZensaRo.Application.Enums;
using ZensaRo.Application.Features.PrintAndDesignSettings.PrintingSalesInvoices;
using ZensaRo.Application.Models.Invoice.Entity;
using ZensaRo.Application.Models.PrintAndDesignSettings.Entity;
using ZensaRo.Application.Services;
using ZensaRo.Domain.Common;
using ZensaRo.Domain.Interfaces;

namespace ZensaRo.Tests;

[Collection("api")]
public class PrintTests(ApiFactory api)
{
    private const string Item = """{"items":[{"stock_id":1,"quantity":1}]}""";

    private async Task<(int Status, string Body)> Send(string method, string action, string? json)
    {
        var client = api.ClientWithToken("admin", "ACME", "Cari", "Stok", "Fatura");
        var request = new HttpRequestMessage(new HttpMethod(method), "/api/PrintAndDesignSettings/" + action);
        if (json != null) request.Content = new StringContent(json, Encoding.UTF8, "application/json");
        var watch = Stopwatch.StartNew();
        var response = await client.SendAsync(request);
        Assert.True(watch.Elapsed < TimeSpan.FromSeconds(30), action + " took " + watch.Elapsed);
        var body = await response.Content.ReadAsStringAsync();
        Assert.Equal("ZensaRo", await client.GetStringAsync("/"));
        return ((int)response.StatusCode, body);
    }

    // The design lists come back with 200 (p_DizaynListesi); save and delete carry the server error.
    [Theory]
    [InlineData("GET", "GetCustomerListDesignSettings", null, "\"data\"")]
    [InlineData("GET", "GetCustomerTransactionListDesignSettings", null, "\"data\"")]
    [InlineData("GET", "GetCustomerTransactionListExtreDesignSettings", null, "\"data\"")]
    [InlineData("POST", "CreateCustomerListDesignSettings", """{"design_name":"A","design_code":"CariListe_Yeni"}""", "SQL Server")]
    [InlineData("DELETE", "DeleteDesignSettings", """{"design_id":5}""", "SQL Server")]
    public async Task DesignSettings_AnswerWithTheirOwnReply(string method, string action, string? json, string expected)
    {
        var (status, body) = await Send(method, action, json);
        Assert.Equal(200, status);
        Assert.Contains(expected, body);
    }

    // Each report or label job stops at its first database step with its own message (400).
    // The pipe print falls back to the direct print, whose message is the one that comes back.
    [Theory]
    [InlineData("GetCustomerListPreview", """{"customer_i_ds":[1,2]}""", "Dizayn bilgileri getirilirken")]
    [InlineData("DownloadCustomerTransactionListExtrePreviewPdf", """{"customer_i_ds":1}""", "Dizayn bilgileri getirilirken")]
    [InlineData("GetCustomerTransactionListPreviewPdfBase64", """{"customer_i_ds":1}""", "Dizayn bilgileri getirilirken")]
    [InlineData("GetPrintingInvoicesPreview", """{"invoice_ids":1,"fat_tru":"SatisFaturasi"}""", "Dizayn bilgileri getirilirken")]
    [InlineData("GetDynamicDesignPdfPreview", """{"dizayn_kodu":"IDBarkodListesi"}""", "Dizayn bilgileri getirilirken hata")]
    [InlineData("DownloadStockLabelDesignPdf", Item, "Etiket satırı oluşturulurken hata")]
    [InlineData("TestStockLabelDesignPrint", Item, "Etiket satırı oluşturulurken hata")]
    [InlineData("PrintStockLabelDesign", Item, "Etiket satırı oluşturulurken hata")]
    [InlineData("PrintStockLabelDesignViaPipe", Item, "Etiket satırı oluşturulurken hata")]
    public async Task ReportsAndLabels_StopAtTheDatabaseWithTheirOwnError(string action, string json, string expected)
    {
        var (status, body) = await Send("POST", action, json);
        Assert.Equal(400, status);
        Assert.Contains(expected, body);
        Assert.Contains("SQL Server", body);
    }

    // Checks the handlers make before any database call.
    [Theory]
    [InlineData("GetDynamicDesignPdfPreview", """{"dizayn_kodu":" "}""", "DizaynKodu boş olamaz.")]
    [InlineData("DownloadStockLabelDesignPdf", """{"items":[]}""", "En az bir stok satırı gönderilmelidir.")]
    [InlineData("TestStockLabelDesignPrint", """{"items":[{"stock_id":0,"quantity":1}]}""", "Geçersiz StokID bulundu.")]
    [InlineData("PrintStockLabelDesign", """{"items":[{"stock_id":3,"quantity":0}]}""", "Miktar alanı 0'dan büyük olmalıdır.")]
    public async Task InvalidInput_IsRefusedBeforeTheDatabase(string action, string json, string expected)
    {
        var (status, body) = await Send("POST", action, json);
        Assert.Equal(400, status);
        Assert.Contains(expected, body);
        Assert.DoesNotContain("SQL Server", body);
    }

    // The health check connects to the print service stand-in over the named pipe.
    [Fact]
    public async Task PrintServiceHealthCheck_ConnectsToTheStandIn()
    {
        var root = AppContext.BaseDirectory;
        while (!File.Exists(Path.Combine(root, "ZensaRo.sln"))) root = Path.GetDirectoryName(root)!;
        using var service = Process.Start(new ProcessStartInfo("dotnet", $"run --project \"{Path.Combine(root, "stubs", "PrintService")}\"") { RedirectStandardOutput = true })!;
        try
        {
            string? line;
            while ((line = await service.StandardOutput.ReadLineAsync()) != null && !line.Contains("listening")) { }
            Assert.NotNull(line);
            var (status, body) = await Send("POST", "TestPrintServicePipe", """{"timeout_ms":3000}""");
            Assert.Equal(200, status);
            Assert.Contains("\"connected\": true", body);
        }
        finally
        {
            service.Kill(entireProcessTree: true);
        }
    }

    // System.Drawing lists no printers off Windows; the handler reports that as its own failure.
    [Fact]
    public async Task InstalledPrinters_AnswerThroughTheHandlersErrorHandling()
    {
        var (status, body) = await Send("GET", "GetInstalledPrinters", null);
        Assert.Equal(200, status);
        Assert.Contains("Yüklü yazıcılar alınamadı", body);
    }

    // A document whose type is one of the kinds a combined type names prints with that type.
    [Theory]
    [InlineData(InvoiceOperation.Fatura, "AF")]
    [InlineData(InvoiceOperation.AmbarGirisCikis, "AC")]
    [InlineData(InvoiceOperation.DepoTransferi, "DT")]
    public async Task Invoice_print_accepts_a_document_of_the_requested_type(InvoiceOperation type, string kind)
    {
        OneDocument.Kind = kind;
        var res = await new PrintingInvoicesRequestHandler(DispatchProxy.Create<IStoredProcedureRepository, OneDocument>(), new UserPermissionService(), new HttpContextAccessor(), null!)
            .Handle(new PrintingInvoicesRequest { InvoiceIds = 1, fatTru = type }, default);
        Assert.True(res.Success, string.Join(" ", res.Errors ?? []));
    }

    // Answers the design lookup with an empty report and pd_Fatura with one document of Kind.
    public class OneDocument : DispatchProxy
    {
        public static string Kind = "";
        protected override object? Invoke(MethodInfo? method, object?[]? args) => args![0] switch
        {
            "p_DizaynGetirVarsayilan" => Task.FromResult(new StoredProcedureResult<Dizaynlar> { IsSuccess = true, Data = [new Dizaynlar { Dizayn = "public class R : DevExpress.XtraReports.UI.XtraReport { }" }] }),
            _ => Task.FromResult((new List<vw_p_Cariler>(), new List<vw_p_Cariler>(), new List<FaturaKalemBilgi>(), new List<FaturaKalemBilgi>(), new List<vw_p_Stoklar>(),
                new List<FaturaBilgileri> { new() { FaturaTuru = Kind } }, new List<FaturaKdv>(), (new List<KapaliFatura>(), new List<OzelAlan>())))
        };
    }

    // The design the dynamic PDF uses: default and visible first, then default, then visible, then the highest ID.
    [Theory]
    [InlineData("1DV,2D,3V,9", 1)]
    [InlineData("3V,2D,9", 2)]
    [InlineData("4,3V", 3)]
    [InlineData("4,6,5", 6)]
    public void DefaultDesign_FollowsTheSelectionOrder(string designs, int expectedId)
    {
        var list = designs.Split(',').Select(d => new Dizaynlar
        {
            ID = int.Parse(d.TrimEnd('D', 'V')), Varsayilan = d.Contains('D'), Gorunum = d.Contains('V')
        });
        Assert.Equal(expectedId, DesignSelectionService.GetDefaultDesign(list)!.ID);
    }
}
