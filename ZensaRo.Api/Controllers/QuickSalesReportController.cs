/*
 * Exposes the quick-sales reports as HTTP GET actions. Each action binds one request object from
 * the query string, passes it unchanged to MediatR's ISender and turns the handler's reply into a
 * status code. No action reads, checks or changes the request, so date parsing, filtering and
 * querying all happen in whichever handler MediatR resolves for that request type. The only shared
 * state is the injected sender, set once in the constructor and read by every action, so the
 * actions are independent and can be called in any order. Every action except Test returns the
 * same response object, with 200 when its Success flag is true and 400 otherwise.
 */
using ZensaRo.Api.Controllers;
using ZensaRo.Application.Features.QuickSalesReport.Cancellations;
using ZensaRo.Application.Features.QuickSalesReport.CashRegisterSummary;
using ZensaRo.Application.Features.QuickSalesReport.ComplimentaryItems;
using ZensaRo.Application.Features.QuickSalesReport.DailySalesChart;
using ZensaRo.Application.Features.QuickSalesReport.GeneralSalesAnalysisByAmount;
using ZensaRo.Application.Features.QuickSalesReport.GeneralSalesAnalysisByQuantity;
using ZensaRo.Application.Features.QuickSalesReport.HourlySalesAnalysis;
using ZensaRo.Application.Features.QuickSalesReport.InvoiceProfitabilityWithVat;
using ZensaRo.Application.Features.QuickSalesReport.InvoiceProfitabilityWithVatDetail;
using ZensaRo.Application.Features.QuickSalesReport.ExpenseCashTotal;
using ZensaRo.Application.Features.QuickSalesReport.ExpenseCreditCard;
using ZensaRo.Application.Features.QuickSalesReport.ExpenseEftTransfer;
using ZensaRo.Application.Features.QuickSalesReport.ExpenseGeneralTotal;
using ZensaRo.Application.Features.QuickSalesReport.IncomeCashTotal;
using ZensaRo.Application.Features.QuickSalesReport.IncomePos;
using ZensaRo.Application.Features.QuickSalesReport.IncomeEftTransfer;
using ZensaRo.Application.Features.QuickSalesReport.IncomeGeneralTotal;
using ZensaRo.Application.Features.QuickSalesReport.IncomeExpenseBalance;
using ZensaRo.Application.Features.QuickSalesReport.DiscountTotal;
using ZensaRo.Application.Features.QuickSalesReport.DomesticSalesTotal;
using ZensaRo.Application.Features.QuickSalesReport.ManagerScreenSummary;
using ZensaRo.Application.Features.QuickSalesReport.SalesInvoiceList;
using ZensaRo.Application.Features.QuickSalesReport.PlasiyerCommissionReport;
using ZensaRo.Application.Features.QuickSalesReport.NoTransactionStockReport;
using ZensaRo.Application.Features.QuickSalesReport.QuickSalesReportTest;
using ZensaRo.Application.Features.QuickSalesReport.Returns;
using ZensaRo.Application.Features.QuickSalesReport.SalesByStockName;
using ZensaRo.Application.Features.QuickSalesReport.SalesByUser;
using ZensaRo.Application.Features.QuickSalesReport.UserListForReport;
using ZensaRo.Application.Features.QuickSalesReport.StockPriceChanges;
using ZensaRo.Application.Features.QuickSalesReport.StockInventoryReport;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Swashbuckle.AspNetCore.Annotations;
using MediatR;

namespace ZensaRo.Api.Controllers;

/// <summary>
/// Hızlı Satış raporları: günlük/saatlik satışlar, miktar/tutar analizi, stok/kullanıcıya göre satışlar, iptaller, ikramlar, iadeler, kasa özeti.
/// Tarih formatı: dd.MM.yyyy. Saat formatı: HH:mm:ss.
/// </summary>
[SwaggerTag("Hızlı Satış raporları: günlük/saatlik satışlar, miktar/tutar analizi, stok/kullanıcıya göre satışlar, iptaller, ikramlar, iadeler, kasa özeti. Tarih formatı: dd.MM.yyyy. Saat formatı: HH:mm:ss.")]
[ApiController]
[Authorize(Roles = "MobilRaporlama")]
[Route("api/[controller]/[action]")]
[Produces("application/json")]
public class QuickSalesReportController : BaseController
{
    /// <summary>
    /// Read-only, so every action dispatches through the one sender the container supplied for this
    /// controller instance; it is assigned only in the constructor.
    /// </summary>
    private readonly ISender sender;

    /// <summary>
    /// ASP.NET Core activates controllers per request and resolves ISender from dependency
    /// injection, so MediatR must be registered at startup or activation fails before any action
    /// body runs.
    /// </summary>
    public QuickSalesReportController(ISender sender)
    {
        this.sender = sender;
    }

    /// <summary>Günlük satış grafiği</summary>
    /// <remarks>BaşlangıçTarihi, BitişTarihi ve isteğe bağlı BaşlangıçSaati, BitişSaati (sorgu). Format: dd.MM.yyyy ve HH:mm:ss.</remarks>
    [HttpGet]
    [SwaggerOperation(Summary = "Günlük satış grafiği", Description = "BaşlangıçTarihi, BitişTarihi ve isteğe bağlı BaşlangıçSaati, BitişSaati (sorgu). Format: dd.MM.yyyy ve HH:mm:ss.")]
    [SwaggerResponse(200)]
    [SwaggerResponse(400)]
    public async Task<IActionResult> DailySalesChart([FromQuery] DailySalesChartRequest request)
    {
        // The route is GET api/QuickSalesReport/DailySalesChart because the [action] token takes
        // the method name. Query keys bind by property name onto DailySalesChartRequest before
        // this line runs. With [ApiController], a binding or validation failure returns an
        // automatic 400 without ever reaching the sender.
        var response = await sender.Send(request);
        // Both branches send the same object, so the client gets one body shape on 200 or 400 and
        // tells them apart by the status code or Success. An exception thrown by the handler is
        // not caught here, so it never becomes a BadRequest.
        return response.Success ? Ok(response) : BadRequest(response);
    }

    /// <summary>Saatlik satış analizi</summary>
    /// <remarks>Tek tarih (sorgu). Format: dd.MM.yyyy.</remarks>
    [HttpGet]
    [SwaggerOperation(Summary = "Saatlik satış analizi", Description = "Tek tarih (sorgu). Format: dd.MM.yyyy.")]
    [SwaggerResponse(200)]
    [SwaggerResponse(400)]
    public async Task<IActionResult> HourlySalesAnalysis([FromQuery] HourlySalesAnalysisRequest request)
    {
        // MediatR picks the handler by the request's runtime type, so HourlySalesAnalysisRequest
        // needs a registered handler, otherwise Send throws instead of returning a response.
        var response = await sender.Send(request);
        // Only the flag is checked, so every unsuccessful outcome the handler reports reaches the
        // client as 400, whatever its cause.
        return response.Success ? Ok(response) : BadRequest(response);
    }

    /// <summary>Miktara göre genel satış analizi</summary>
    /// <remarks>BaşlangıçTarihi, BitişTarihi, isteğe bağlı BaşlangıçSaati, BitişSaati. Miktara göre ilk 20 ürün.</remarks>
    [HttpGet]
    [SwaggerOperation(Summary = "Miktara göre genel satış analizi", Description = "BaşlangıçTarihi, BitişTarihi, isteğe bağlı BaşlangıçSaati, BitişSaati. Miktara göre ilk 20 ürün.")]
    [SwaggerResponse(200)]
    [SwaggerResponse(400)]
    public async Task<IActionResult> GeneralSalesAnalysisByQuantity([FromQuery] GeneralSalesAnalysisByQuantityRequest request)
    {
        // This action and GeneralSalesAnalysisByAmount differ only in the request type they send.
        // Any ranking or limit lives entirely in each handler, so changing one leaves the other
        // untouched.
        var response = await sender.Send(request);
        return response.Success ? Ok(response) : BadRequest(response);
    }

    /// <summary>Tutara göre genel satış analizi</summary>
    /// <remarks>BaşlangıçTarihi, BitişTarihi, isteğe bağlı BaşlangıçSaati, BitişSaati. Tutara göre ilk 20 ürün.</remarks>
    [HttpGet]
    [SwaggerOperation(Summary = "Tutara göre genel satış analizi", Description = "BaşlangıçTarihi, BitişTarihi, isteğe bağlı BaşlangıçSaati, BitişSaati. Tutara göre ilk 20 ürün.")]
    [SwaggerResponse(200)]
    [SwaggerResponse(400)]
    public async Task<IActionResult> GeneralSalesAnalysisByAmount([FromQuery] GeneralSalesAnalysisByAmountRequest request)
    {
        // A missing query key leaves the matching request property at its default value instead of
        // failing binding, unless the request type marks it required. What such a default means
        // for the date range is up to the handler.
        var response = await sender.Send(request);
        return response.Success ? Ok(response) : BadRequest(response);
    }

    /// <summary>Stok adına göre satışlar</summary>
    /// <remarks>BaşlangıçTarihi, BitişTarihi, isteğe bağlı BaşlangıçSaati, BitişSaati. Menü grubu dahil.</remarks>
    [HttpGet]
    [SwaggerOperation(Summary = "Stok adına göre satışlar", Description = "BaşlangıçTarihi, BitişTarihi, isteğe bağlı BaşlangıçSaati, BitişSaati. Menü grubu dahil.")]
    [SwaggerResponse(200)]
    [SwaggerResponse(400)]
    public async Task<IActionResult> SalesByStockName([FromQuery] SalesByStockNameRequest request)
    {
        // Grouping by stock name happens in the handler. The controller passes no extra filter and
        // adds nothing to the request.
        var response = await sender.Send(request);
        return response.Success ? Ok(response) : BadRequest(response);
    }

    /// <summary>Kullanıcıya göre satışlar</summary>
    /// <remarks>BaşlangıçTarihi, BitişTarihi, isteğe bağlı BaşlangıçSaati, BitişSaati. Kullanıcıya göre gruplanır.</remarks>
    [HttpGet]
    [SwaggerOperation(Summary = "Kullanıcıya göre satışlar", Description = "BaşlangıçTarihi, BitişTarihi, isteğe bağlı BaşlangıçSaati, BitişSaati. Kullanıcıya göre gruplanır.")]
    [SwaggerResponse(200)]
    [SwaggerResponse(400)]
    public async Task<IActionResult> SalesByUser([FromQuery] SalesByUserRequest request)
    {
        // Same dispatch as SalesByStockName but with a different request type, so the two reports
        // share no code path in this class.
        var response = await sender.Send(request);
        return response.Success ? Ok(response) : BadRequest(response);
    }

    /// <summary>Kullanıcı listesi (raporlar için)</summary>
    /// <remarks>Rapor ekranlarında kullanıcı seçimi için Id, KullanıcıAdı ve Adı döner. İsteğe bağlı ActiveOnly (varsayılan: true) ile sadece aktif kullanıcılar.</remarks>
    [HttpGet]
    [SwaggerOperation(Summary = "Kullanıcı listesi (raporlar için)", Description = "Rapor ekranlarında kullanıcı seçimi için Id, KullanıcıAdı ve Adı döner. İsteğe bağlı ActiveOnly (varsayılan: true) ile sadece aktif kullanıcılar.")]
    [SwaggerResponse(200)]
    [SwaggerResponse(400)]
    public async Task<IActionResult> UserList([FromQuery] UserListForReportRequest request)
    {
        // The method name, not the request type name, sets the route: clients call
        // api/QuickSalesReport/UserList, and renaming the method changes the URL.
        var response = await sender.Send(request);
        // An empty user list that the handler reports as successful still returns 200; 400 is
        // returned only when Success is false.
        return response.Success ? Ok(response) : BadRequest(response);
    }

    /// <summary>İptaller</summary>
    /// <remarks>BaşlangıçTarihi, BitişTarihi, isteğe bağlı BaşlangıçSaati, BitişSaati. tbl_HIZLISATISIPTAL tablosundan.</remarks>
    [HttpGet]
    [SwaggerOperation(Summary = "İptaller", Description = "BaşlangıçTarihi, BitişTarihi, isteğe bağlı BaşlangıçSaati, BitişSaati. tbl_HIZLISATISIPTAL tablosundan.")]
    [SwaggerResponse(200)]
    [SwaggerResponse(400)]
    public async Task<IActionResult> Cancellations([FromQuery] CancellationsRequest request)
    {
        // Which source the cancellations come from is settled in the handler. Nothing in this
        // action depends on it, so the data source can change without touching the route.
        var response = await sender.Send(request);
        return response.Success ? Ok(response) : BadRequest(response);
    }

    /// <summary>İkram ürünleri</summary>
    /// <remarks>BaşlangıçTarihi, BitişTarihi, isteğe bağlı BaşlangıçSaati, BitişSaati. %100 indirimli ürünler.</remarks>
    [HttpGet]
    [SwaggerOperation(Summary = "İkram ürünleri", Description = "BaşlangıçTarihi, BitişTarihi, isteğe bağlı BaşlangıçSaati, BitişSaati. %100 indirimli ürünler.")]
    [SwaggerResponse(200)]
    [SwaggerResponse(400)]
    public async Task<IActionResult> ComplimentaryItems([FromQuery] ComplimentaryItemsRequest request)
    {
        // The request is sent as bound. Any rule for picking complimentary lines is applied only
        // by the handler that receives ComplimentaryItemsRequest.
        var response = await sender.Send(request);
        return response.Success ? Ok(response) : BadRequest(response);
    }

    /// <summary>İadeler</summary>
    /// <remarks>BaşlangıçTarihi, BitişTarihi, isteğe bağlı BaşlangıçSaati, BitişSaati. Ödeme durumu ile iade faturaları.</remarks>
    [HttpGet]
    [SwaggerOperation(Summary = "İadeler", Description = "BaşlangıçTarihi, BitişTarihi, isteğe bağlı BaşlangıçSaati, BitişSaati. Ödeme durumu ile iade faturaları.")]
    [SwaggerResponse(200)]
    [SwaggerResponse(400)]
    public async Task<IActionResult> Returns([FromQuery] ReturnsRequest request)
    {
        // Like every report here, the action awaits the handler and does no post-processing, so
        // any payment-status text reaches the client exactly as the handler produced it.
        var response = await sender.Send(request);
        return response.Success ? Ok(response) : BadRequest(response);
    }

    /// <summary>Kasa özeti (Kasa Toplamları)</summary>
    /// <remarks>Kasa toplamları raporu: Rows (Tarihi, Açıklama, Gelir, Gider) grid + toplamlar. Parametreler: BaşlangıçTarihi, BitişTarihi, isteğe bağlı BaşlangıçSaati, BitişSaati; UserNames ve UserIds boşsa tüm kullanıcılar. UserNames=ahmet&amp;UserNames=mehmet veya UserIds=1&amp;UserIds=2 ile birden fazla kullanıcı; hem ad hem ID birlikte kullanılabilir. ShowCashDetails, ShowCashTotals, ShowBankTotals (varsayılan true). RowType: Header, SectionTitle, Detail, Subtotal, Total, Spacer.</remarks>
    [HttpGet]
    [SwaggerOperation(Summary = "Kasa özeti (Kasa Toplamları)", Description = "Kasa toplamları raporu: Rows (Tarihi, Açıklama, Gelir, Gider) grid + toplamlar. Parametreler: BaşlangıçTarihi, BitişTarihi, isteğe bağlı BaşlangıçSaati, BitişSaati; UserNames ve UserIds boşsa tüm kullanıcılar. UserNames=ahmet&UserNames=mehmet veya UserIds=1&UserIds=2 ile birden fazla kullanıcı; hem ad hem ID birlikte kullanılabilir. ShowCashDetails, ShowCashTotals, ShowBankTotals (varsayılan true). RowType: Header, SectionTitle, Detail, Subtotal, Total, Spacer.")]
    [SwaggerResponse(200)]
    [SwaggerResponse(400)]
    public async Task<IActionResult> CashRegisterSummary([FromQuery] CashRegisterSummaryRequest request)
    {
        // Repeated query keys such as UserIds=1&UserIds=2 bind into one property only when the
        // request declares that property as a collection. The controller does no splitting or
        // merging of its own, and leaving both filters out is handled by the handler.
        var response = await sender.Send(request);
        // Any row typing or section layout in the reply comes from the handler. The controller
        // only chooses the status code from Success.
        return response.Success ? Ok(response) : BadRequest(response);
    }

    /// <summary>Adisyon / satış fiş listesi</summary>
    /// <remarks>Satış faturaları (FaturaTipi H, FaturaTuru SF): FaturaNo, tarih, toplam, plasiyer, garson, ödeme durumu (Kasa/POS/Kasa ve POS/Tahsilat YOK). Parametreler: BaşlangıçTarihi, BitişTarihi, isteğe bağlı BaşlangıçSaati, BitişSaati; UserNames (garson) ve PlasiyerID isteğe bağlı. Tarih: dd.MM.yyyy, saat: HH:mm:ss.</remarks>
    [HttpGet]
    [SwaggerOperation(Summary = "Adisyon / satış fiş listesi", Description = "Satış faturaları (FaturaTipi H, FaturaTuru SF): FaturaNo, tarih, toplam, plasiyer, garson, ödeme durumu (Kasa/POS/Kasa ve POS/Tahsilat YOK). Parametreler: BaşlangıçTarihi, BitişTarihi, isteğe bağlı BaşlangıçSaati, BitişSaati; UserNames (garson) ve PlasiyerID isteğe bağlı. Tarih: dd.MM.yyyy, saat: HH:mm:ss.")]
    [SwaggerResponse(200)]
    [SwaggerResponse(400)]
    public async Task<IActionResult> SalesInvoiceList([FromQuery] SalesInvoiceListRequest request)
    {
        // Optional filters that are absent from the query stay at their defaults on the request.
        // The handler decides whether a default means no filter.
        var response = await sender.Send(request);
        return response.Success ? Ok(response) : BadRequest(response);
    }

    /// <summary>Plasiyer prim/komisyon raporu</summary>
    /// <remarks>p_PlasiyerPrimRaporu stored procedure ile plasiyer prim/komisyon raporu. Parametreler: BaşlangıçTarihi, BitişTarihi, isteğe bağlı BaşlangıçSaati, BitişSaati; PlasiyerID null veya -1 = tüm plasiyerler. Tarih: dd.MM.yyyy, saat: HH:mm:ss.</remarks>
    [HttpGet]
    [SwaggerOperation(Summary = "Plasiyer prim/komisyon raporu", Description = "p_PlasiyerPrimRaporu stored procedure ile plasiyer prim/komisyon raporu. Parametreler: BaşlangıçTarihi, BitişTarihi, isteğe bağlı BaşlangıçSaati, BitişSaati; PlasiyerID null veya -1 = tüm plasiyerler. Tarih: dd.MM.yyyy, saat: HH:mm:ss.")]
    [SwaggerResponse(200)]
    [SwaggerResponse(400)]
    public async Task<IActionResult> PlasiyerCommissionReport([FromQuery] PlasiyerCommissionReportRequest request)
    {
        // A sentinel value for "all" in the request is interpreted by the handler. The controller
        // does not swap it or check it against any list.
        var response = await sender.Send(request);
        return response.Success ? Ok(response) : BadRequest(response);
    }

    /// <summary>Test</summary>
    /// <remarks>Hızlı Satış modülü testi.</remarks>
    [HttpGet]
    [SwaggerOperation(Summary = "Test", Description = "Hızlı Satış modülü testi.")]
    [SwaggerResponse(200)]
    public async Task<IActionResult> Test([FromQuery] QuickSalesReportTestRequest request)
    {
        // Test has no 400 path, unlike every other action here.
        var response = await sender.Send(request);
        // Returned with 200 whatever the handler sets, so callers cannot rely on the status code
        // here as they can elsewhere in this controller.
        return Ok(response);
    }

    /// <summary>Fatura kârlılık raporu (KDV'li)</summary>
    /// <remarks>BaşlangıçTarihi, BitişTarihi, isteğe bağlı BaşlangıçSaati, BitişSaati. Satış faturaları için satış tutarı, maliyet ve kâr. Format: dd.MM.yyyy, HH:mm:ss.</remarks>
    [HttpGet]
    [SwaggerOperation(Summary = "Fatura kârlılık raporu (KDV'li)", Description = "BaşlangıçTarihi, BitişTarihi, isteğe bağlı BaşlangıçSaati, BitişSaati. Satış faturaları için satış tutarı, maliyet ve kâr. Format: dd.MM.yyyy, HH:mm:ss.")]
    [SwaggerResponse(200)]
    [SwaggerResponse(400)]
    public async Task<IActionResult> InvoiceProfitabilityWithVat([FromQuery] InvoiceProfitabilityWithVatRequest request)
    {
        // The summary and line-item profitability reports use separate request types and handlers.
        // Their figures match only as far as those two handlers compute them the same way.
        var response = await sender.Send(request);
        return response.Success ? Ok(response) : BadRequest(response);
    }

    /// <summary>Invoice profitability with VAT (line-item detail)</summary>
    /// <remarks>StartDate, EndDate (required), optional StartTime, EndTime. Line-item report: DocumentNo, CustomerId, StockId, Purchase/Sales amounts, Profit, ProfitPercent. Format: dd.MM.yyyy, HH:mm:ss.</remarks>
    [HttpGet]
    [SwaggerOperation(Summary = "Invoice profitability with VAT (line-item detail)", Description = "StartDate, EndDate (required), optional StartTime, EndTime. Line-item report: DocumentNo, CustomerId, StockId, Purchase/Sales amounts, Profit, ProfitPercent. Format: dd.MM.yyyy, HH:mm:ss.")]
    [SwaggerResponse(200)]
    [SwaggerResponse(400)]
    public async Task<IActionResult> InvoiceProfitabilityWithVatDetail([FromQuery] InvoiceProfitabilityWithVatDetailRequest request)
    {
        // Any required fields in the request are enforced only by its own validation or by the
        // handler. Under [ApiController], a failing validation attribute yields an automatic 400
        // before this line.
        var response = await sender.Send(request);
        return response.Success ? Ok(response) : BadRequest(response);
    }

    /// <summary>İşlem görmeyen stok raporu</summary>
    /// <remarks>BaşlangıçTarihi, BitişTarihi, isteğe bağlı BaşlangıçSaati, BitişSaati. Bu tarih aralığında hareketi olmayan stoklar. Format: dd.MM.yyyy, HH:mm:ss.</remarks>
    [HttpGet]
    [SwaggerOperation(Summary = "İşlem görmeyen stok raporu", Description = "BaşlangıçTarihi, BitişTarihi, isteğe bağlı BaşlangıçSaati, BitişSaati. Bu tarih aralığında hareketi olmayan stoklar. Format: dd.MM.yyyy, HH:mm:ss.")]
    [SwaggerResponse(200)]
    [SwaggerResponse(400)]
    public async Task<IActionResult> NoTransactionStockReport([FromQuery] NoTransactionStockReportRequest request)
    {
        // The stocks are found by the handler for the given range. The controller passes the range
        // through unchanged.
        var response = await sender.Send(request);
        return response.Success ? Ok(response) : BadRequest(response);
    }

    /// <summary>Stok fiyatı değişenler</summary>
    /// <remarks>BaşlangıçTarihi, BitişTarihi, isteğe bağlı BaşlangıçSaati, BitişSaati. Fiyatı güncellenen stoklar (StokFiyatlar). Format: dd.MM.yyyy, HH:mm:ss.</remarks>
    [HttpGet]
    [SwaggerOperation(Summary = "Stok fiyatı değişenler", Description = "BaşlangıçTarihi, BitişTarihi, isteğe bağlı BaşlangıçSaati, BitişSaati. Fiyatı güncellenen stoklar (StokFiyatlar). Format: dd.MM.yyyy, HH:mm:ss.")]
    [SwaggerResponse(200)]
    [SwaggerResponse(400)]
    public async Task<IActionResult> StockPriceChanges([FromQuery] StockPriceChangesRequest request)
    {
        // Same request-to-status mapping as the other stock reports, so a range with no price
        // changes still comes back as 200 when the handler reports success.
        var response = await sender.Send(request);
        return response.Success ? Ok(response) : BadRequest(response);
    }

    /// <summary>Gelirler nakit toplam + detay</summary>
    /// <remarks>BaşlangıçTarihi, BitişTarihi, isteğe bağlı BaşlangıçSaati, BitişSaati. Dönen: total (toplam tutar), items (Kasa İsmi, Hareket Tipi, İşlem Tarihi, Belge No, Açıklama, Tutar). Format: dd.MM.yyyy, HH:mm:ss. Mobil tek istekte özet + liste için uygundur.</remarks>
    [HttpGet]
    [SwaggerOperation(Summary = "Gelirler nakit toplam + detay", Description = "BaşlangıçTarihi, BitişTarihi, isteğe bağlı BaşlangıçSaati, BitişSaati. Dönen: total (toplam tutar), items (Kasa İsmi, Hareket Tipi, İşlem Tarihi, Belge No, Açıklama, Tutar). Format: dd.MM.yyyy, HH:mm:ss. Mobil tek istekte özet + liste için uygundur.")]
    [SwaggerResponse(200)]
    [SwaggerResponse(400)]
    public async Task<IActionResult> IncomeCashTotal([FromQuery] IncomeCashTotalRequest request)
    {
        // Returning a total and its detail items in one response comes from the handler's reply
        // type. The controller serialises that object as JSON because of the class-level Produces
        // attribute.
        var response = await sender.Send(request);
        return response.Success ? Ok(response) : BadRequest(response);
    }

    /// <summary>Gelir POS'lar + detay</summary>
    /// <remarks>BaşlangıçTarihi, BitişTarihi, isteğe bağlı BaşlangıçSaati, BitişSaati. Dönen: total (toplam tutar), items (İşlem Tarihi, Belge No, Açıklama, Tutar). Format: dd.MM.yyyy, HH:mm:ss. Mobil tek istekte özet + liste için uygundur.</remarks>
    [HttpGet]
    [SwaggerOperation(Summary = "Gelir POS'lar + detay", Description = "BaşlangıçTarihi, BitişTarihi, isteğe bağlı BaşlangıçSaati, BitişSaati. Dönen: total (toplam tutar), items (İşlem Tarihi, Belge No, Açıklama, Tutar). Format: dd.MM.yyyy, HH:mm:ss. Mobil tek istekte özet + liste için uygundur.")]
    [SwaggerResponse(200)]
    [SwaggerResponse(400)]
    public async Task<IActionResult> IncomePos([FromQuery] IncomePosRequest request)
    {
        // Each payment channel has its own request type, so income by POS and income by cash never
        // share a handler call in this controller.
        var response = await sender.Send(request);
        return response.Success ? Ok(response) : BadRequest(response);
    }

    /// <summary>Gelir EFT/Havale + detay</summary>
    /// <remarks>BaşlangıçTarihi, BitişTarihi, isteğe bağlı BaşlangıçSaati, BitişSaati. Dönen: total (toplam tutar), items (İşlem Tarihi, Belge No, Açıklama, Tutar). Format: dd.MM.yyyy, HH:mm:ss. Mobil tek istekte özet + liste için uygundur.</remarks>
    [HttpGet]
    [SwaggerOperation(Summary = "Gelir EFT/Havale + detay", Description = "BaşlangıçTarihi, BitişTarihi, isteğe bağlı BaşlangıçSaati, BitişSaati. Dönen: total (toplam tutar), items (İşlem Tarihi, Belge No, Açıklama, Tutar). Format: dd.MM.yyyy, HH:mm:ss. Mobil tek istekte özet + liste için uygundur.")]
    [SwaggerResponse(200)]
    [SwaggerResponse(400)]
    public async Task<IActionResult> IncomeEftTransfer([FromQuery] IncomeEftTransferRequest request)
    {
        // Identical flow to IncomePos. Only the request type, and so the handler chosen by
        // MediatR, differs.
        var response = await sender.Send(request);
        return response.Success ? Ok(response) : BadRequest(response);
    }

    /// <summary>Gelirler genel toplam (liste + toplam)</summary>
    /// <remarks>Nakit + POS + EFT gelirleri; günlük liste ve Genel Toplam. BaşlangıçTarihi, BitişTarihi, isteğe bağlı BaşlangıçSaati, BitişSaati. Format: dd.MM.yyyy, HH:mm:ss.</remarks>
    [HttpGet]
    [SwaggerOperation(Summary = "Gelirler genel toplam (liste + toplam)", Description = "Nakit + POS + EFT gelirleri; günlük liste ve Genel Toplam. BaşlangıçTarihi, BitişTarihi, isteğe bağlı BaşlangıçSaati, BitişSaati. Format: dd.MM.yyyy, HH:mm:ss.")]
    [SwaggerResponse(200)]
    [SwaggerResponse(400)]
    public async Task<IActionResult> IncomeGeneralTotal([FromQuery] IncomeGeneralTotalRequest request)
    {
        // The controller does not call the cash, POS and EFT actions and add their results.
        // IncomeGeneralTotal is a separate request with its own handler, so a client gets the
        // combined figure in one call.
        var response = await sender.Send(request);
        return response.Success ? Ok(response) : BadRequest(response);
    }

    /// <summary>Gider nakit toplam + detay</summary>
    /// <remarks>BaşlangıçTarihi, BitişTarihi, isteğe bağlı BaşlangıçSaati, BitişSaati. Dönen: total (toplam tutar), items (Kasa İsmi, Hareket Tipi, İşlem Tarihi, Belge No, Açıklama, Tutar). Format: dd.MM.yyyy, HH:mm:ss. Mobil tek istekte özet + liste için uygundur.</remarks>
    [HttpGet]
    [SwaggerOperation(Summary = "Gider nakit toplam + detay", Description = "BaşlangıçTarihi, BitişTarihi, isteğe bağlı BaşlangıçSaati, BitişSaati. Dönen: total (toplam tutar), items (Kasa İsmi, Hareket Tipi, İşlem Tarihi, Belge No, Açıklama, Tutar). Format: dd.MM.yyyy, HH:mm:ss. Mobil tek istekte özet + liste için uygundur.")]
    [SwaggerResponse(200)]
    [SwaggerResponse(400)]
    public async Task<IActionResult> ExpenseCashTotal([FromQuery] ExpenseCashTotalRequest request)
    {
        // The expense actions mirror the income actions one for one, each with its own request
        // type, so a change to one channel's handler affects only its endpoint.
        var response = await sender.Send(request);
        return response.Success ? Ok(response) : BadRequest(response);
    }

    /// <summary>Gider kredi kartı + detay</summary>
    /// <remarks>BaşlangıçTarihi, BitişTarihi, isteğe bağlı BaşlangıçSaati, BitişSaati. Dönen: total (toplam tutar), items (İşlem Tarihi, Belge No, Açıklama, Tutar). Format: dd.MM.yyyy, HH:mm:ss. Mobil tek istekte özet + liste için uygundur.</remarks>
    [HttpGet]
    [SwaggerOperation(Summary = "Gider kredi kartı + detay", Description = "BaşlangıçTarihi, BitişTarihi, isteğe bağlı BaşlangıçSaati, BitişSaati. Dönen: total (toplam tutar), items (İşlem Tarihi, Belge No, Açıklama, Tutar). Format: dd.MM.yyyy, HH:mm:ss. Mobil tek istekte özet + liste için uygundur.")]
    [SwaggerResponse(200)]
    [SwaggerResponse(400)]
    public async Task<IActionResult> ExpenseCreditCard([FromQuery] ExpenseCreditCardRequest request)
    {
        // Credit-card expenses are dispatched like every other report here. The controller adds no
        // channel-specific logic.
        var response = await sender.Send(request);
        return response.Success ? Ok(response) : BadRequest(response);
    }

    /// <summary>Gider EFT/Havale + detay</summary>
    /// <remarks>BaşlangıçTarihi, BitişTarihi, isteğe bağlı BaşlangıçSaati, BitişSaati. Dönen: total (toplam tutar), items (İşlem Tarihi, Belge No, Açıklama, Tutar). Format: dd.MM.yyyy, HH:mm:ss. Mobil tek istekte özet + liste için uygundur.</remarks>
    [HttpGet]
    [SwaggerOperation(Summary = "Gider EFT/Havale + detay", Description = "BaşlangıçTarihi, BitişTarihi, isteğe bağlı BaşlangıçSaati, BitişSaati. Dönen: total (toplam tutar), items (İşlem Tarihi, Belge No, Açıklama, Tutar). Format: dd.MM.yyyy, HH:mm:ss. Mobil tek istekte özet + liste için uygundur.")]
    [SwaggerResponse(200)]
    [SwaggerResponse(400)]
    public async Task<IActionResult> ExpenseEftTransfer([FromQuery] ExpenseEftTransferRequest request)
    {
        // As with IncomeEftTransfer, the controller only forwards the bound request and maps
        // Success to 200 or 400.
        var response = await sender.Send(request);
        return response.Success ? Ok(response) : BadRequest(response);
    }

    /// <summary>Giderler genel toplam (liste + toplam)</summary>
    /// <remarks>Nakit + kredi kartı + EFT giderleri; günlük liste ve Genel Toplam. BaşlangıçTarihi, BitişTarihi, isteğe bağlı BaşlangıçSaati, BitişSaati. Format: dd.MM.yyyy, HH:mm:ss.</remarks>
    [HttpGet]
    [SwaggerOperation(Summary = "Giderler genel toplam (liste + toplam)", Description = "Nakit + kredi kartı + EFT giderleri; günlük liste ve Genel Toplam. BaşlangıçTarihi, BitişTarihi, isteğe bağlı BaşlangıçSaati, BitişSaati. Format: dd.MM.yyyy, HH:mm:ss.")]
    [SwaggerResponse(200)]
    [SwaggerResponse(400)]
    public async Task<IActionResult> ExpenseGeneralTotal([FromQuery] ExpenseGeneralTotalRequest request)
    {
        // Like IncomeGeneralTotal, this is a standalone request and not an aggregation of the
        // three expense actions in this class.
        var response = await sender.Send(request);
        return response.Success ? Ok(response) : BadRequest(response);
    }

    /// <summary>Gelir-Gider bakiye özeti</summary>
    /// <remarks>Tarih aralığında TOTAL BAKİYE, NAKİT BAKİYESİ, KART BAKİYESİ, EFT HAVALE BAKİYESİ. BaşlangıçTarihi, BitişTarihi, isteğe bağlı BaşlangıçSaati, BitişSaati. Format: dd.MM.yyyy, HH:mm:ss.</remarks>
    [HttpGet]
    [SwaggerOperation(Summary = "Gelir-Gider bakiye özeti", Description = "Tarih aralığında TOTAL BAKİYE, NAKİT BAKİYESİ, KART BAKİYESİ, EFT HAVALE BAKİYESİ. BaşlangıçTarihi, BitişTarihi, isteğe bağlı BaşlangıçSaati, BitişSaati. Format: dd.MM.yyyy, HH:mm:ss.")]
    [SwaggerResponse(200)]
    [SwaggerResponse(400)]
    public async Task<IActionResult> IncomeExpenseBalance([FromQuery] IncomeExpenseBalanceRequest request)
    {
        // Balances come only from this handler. The controller neither calls the income and
        // expense actions nor subtracts anything, so any sign rules live there.
        var response = await sender.Send(request);
        return response.Success ? Ok(response) : BadRequest(response);
    }

    /// <summary>İndirim toplam</summary>
    /// <remarks>BaşlangıçTarihi, BitişTarihi, isteğe bağlı BaşlangıçSaati, BitişSaati. Günlük indirim toplamları. Format: dd.MM.yyyy, HH:mm:ss.</remarks>
    [HttpGet]
    [SwaggerOperation(Summary = "İndirim toplam", Description = "BaşlangıçTarihi, BitişTarihi, isteğe bağlı BaşlangıçSaati, BitişSaati. Günlük indirim toplamları. Format: dd.MM.yyyy, HH:mm:ss.")]
    [SwaggerResponse(200)]
    [SwaggerResponse(400)]
    public async Task<IActionResult> DiscountTotal([FromQuery] DiscountTotalRequest request)
    {
        // Daily grouping of discounts is done by the handler. The action returns whatever rows it
        // produces, unchanged.
        var response = await sender.Send(request);
        return response.Success ? Ok(response) : BadRequest(response);
    }

    /// <summary>Yurtiçi satış toplamı</summary>
    /// <remarks>BaşlangıçTarihi, BitişTarihi, isteğe bağlı BaşlangıçSaati, BitişSaati. Günlük yurtiçi satış faturası toplamları (H, SF). Format: dd.MM.yyyy, HH:mm:ss.</remarks>
    [HttpGet]
    [SwaggerOperation(Summary = "Yurtiçi satış toplamı", Description = "BaşlangıçTarihi, BitişTarihi, isteğe bağlı BaşlangıçSaati, BitişSaati. Günlük yurtiçi satış faturası toplamları (H, SF). Format: dd.MM.yyyy, HH:mm:ss.")]
    [SwaggerResponse(200)]
    [SwaggerResponse(400)]
    public async Task<IActionResult> DomesticSalesTotal([FromQuery] DomesticSalesTotalRequest request)
    {
        // Any invoice-type filter is applied in the handler. This action sends the request exactly
        // as bound from the query string.
        var response = await sender.Send(request);
        return response.Success ? Ok(response) : BadRequest(response);
    }

    /// <summary>Stok envanter raporu</summary>
    /// <remarks>BaşlangıçTarihi, BitişTarihi, isteğe bağlı BaşlangıçSaati, BitişSaati. Stok listesi ve ham içerik (RawContent). Format: dd.MM.yyyy, HH:mm:ss.</remarks>
    [HttpGet]
    [SwaggerOperation(Summary = "Stok envanter raporu", Description = "BaşlangıçTarihi, BitişTarihi, isteğe bağlı BaşlangıçSaati, BitişSaati. Stok listesi ve ham içerik (RawContent). Format: dd.MM.yyyy, HH:mm:ss.")]
    [SwaggerResponse(200)]
    [SwaggerResponse(400)]
    public async Task<IActionResult> StockInventoryReport([FromQuery] StockInventoryReportRequest request)
    {
        // Any raw content field in the reply is passed through as the handler built it, with no
        // trimming or reformatting here.
        var response = await sender.Send(request);
        return response.Success ? Ok(response) : BadRequest(response);
    }

    /// <summary>Yönetici ekranı özeti</summary>
    /// <remarks>8 kart toplam (Satış, Alış, Tahsilat, Ödeme, Gider, Stok Satış, Kasa Bakiye, Banka Bakiye), tahsilat detayı ve günlük satış detayı. Tarih: dd.MM.yyyy veya yyyy-MM-dd. Opsiyonel BaşlangıçSaati/BitişSaati (örn: 08:00 veya 08:00:00).</remarks>
    [HttpGet]
    [SwaggerOperation(Summary = "Yönetici ekranı özeti", Description = "8 kart toplam (Satış, Alış, Tahsilat, Ödeme, Gider, Stok Satış, Kasa Bakiye, Banka Bakiye), tahsilat detayı ve günlük satış detayı. Tarih: dd.MM.yyyy veya yyyy-MM-dd. Opsiyonel BaşlangıçSaati/BitişSaati (örn: 08:00 veya 08:00:00).")]
    [SwaggerResponse(200, "Başarılı.")]
    [SwaggerResponse(400, "Geçersiz istek.")]
    public async Task<IActionResult> ManagerScreenSummary([FromQuery] ManagerScreenSummaryRequest request)
    {
        // Any handling of more than one date format or of short time strings happens in the
        // handler. This action treats the request exactly like the others, so binding must leave
        // those values for the handler to read.
        var response = await sender.Send(request);
        // This is the only action whose Swagger responses carry descriptions, but the runtime
        // mapping is the same Success check used by every report above.
        return response.Success ? Ok(response) : BadRequest(response);
    }
}
