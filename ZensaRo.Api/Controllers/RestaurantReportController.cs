/*
 * Serves the restaurant reports as HTTP GET endpoints, and every action works the same way.
 * ASP.NET Core binds the query string into a request object made for that report. The action
 * passes it to the injected MediatR sender, and the handler registered for that request type
 * builds the result, which goes back as JSON. The controller keeps no state except the sender, so
 * the actions are independent and can be called in any order. Most actions answer 200 with
 * whatever the handler returns. UserList, IncomeExpenseBalance and ManagerScreenSummary instead
 * read the result's Success flag and answer 400 with the same body when it is false.
 */
using ZensaRo.Application.Features.RestaurantReport.BankTransactionsSummary;
using ZensaRo.Application.Features.RestaurantReport.CancelledTables;
using ZensaRo.Application.Features.RestaurantReport.CashExpenseList;
using ZensaRo.Application.Features.RestaurantReport.CashIncomeList;
using ZensaRo.Application.Features.RestaurantReport.CheckDetails;
using ZensaRo.Application.Features.RestaurantReport.CheckList;
using ZensaRo.Application.Features.RestaurantReport.ClosedTables;
using ZensaRo.Application.Features.RestaurantReport.ComplimentaryItems;
using ZensaRo.Application.Features.RestaurantReport.ComplimentaryItemsTotal;
using ZensaRo.Application.Features.RestaurantReport.CreditSales;
using ZensaRo.Application.Features.RestaurantReport.DailySalesChart;
using ZensaRo.Application.Features.RestaurantReport.DayEndGeneralTotal;
using ZensaRo.Application.Features.RestaurantReport.DayEndPosExpenseTotal;
using ZensaRo.Application.Features.RestaurantReport.DayEndReport;
using ZensaRo.Application.Features.RestaurantReport.DiscountList;
using ZensaRo.Application.Features.RestaurantReport.DomesticSalesTotalList;
using ZensaRo.Application.Features.RestaurantReport.ExpenseCreditCardList;
using ZensaRo.Application.Features.RestaurantReport.ExpenseEftTransferList;
using ZensaRo.Application.Features.RestaurantReport.GeneralSalesAnalysisByAmount;
using ZensaRo.Application.Features.RestaurantReport.GeneralSalesAnalysisByQuantity;
using ZensaRo.Application.Features.RestaurantReport.HourlySalesAnalysis;
using ZensaRo.Application.Features.RestaurantReport.IncomeEftTransferList;
using ZensaRo.Application.Features.RestaurantReport.IncomeExpenseBalance;
using ZensaRo.Application.Features.RestaurantReport.IncomePosList;
using ZensaRo.Application.Features.RestaurantReport.ManagerScreenSummary;
using ZensaRo.Application.Features.RestaurantReport.OpenTables;
using ZensaRo.Application.Features.RestaurantReport.PrintedCancellations;
using ZensaRo.Application.Features.RestaurantReport.PrintedCancellationsTotal;
using ZensaRo.Application.Features.RestaurantReport.RestaurantReportTest;
using ZensaRo.Application.Features.RestaurantReport.RestaurantSalesTotalList;
using ZensaRo.Application.Features.RestaurantReport.SalesByHall;
using ZensaRo.Application.Features.RestaurantReport.SalesByMenuGroup;
using ZensaRo.Application.Features.RestaurantReport.SalesByStockName;
using ZensaRo.Application.Features.RestaurantReport.SalesByStockNameCumulative;
using ZensaRo.Application.Features.RestaurantReport.SalesByTableType;
using ZensaRo.Application.Features.RestaurantReport.SalesByWaiter;
using ZensaRo.Application.Features.RestaurantReport.TurnoverSummary;
using ZensaRo.Application.Features.RestaurantReport.UnprintedCancellations;
using ZensaRo.Application.Features.RestaurantReport.UserListForReport;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using MediatR;

namespace ZensaRo.Api.Controllers;

/// <summary>
/// These class attributes apply to every action. Callers must be authenticated and in the
/// MobilRaporlama role; others are challenged or forbidden before any action runs. Each action is
/// served at api/RestaurantReport/{action name}, because the [controller] token drops the
/// Controller suffix, so DailySalesChart is reached at api/RestaurantReport/DailySalesChart. Output
/// is limited to JSON. With [ApiController], ASP.NET Core by default answers an invalid bound
/// request with 400 before the action body runs.
/// </summary>
[ApiController]
[Authorize(Roles = "MobilRaporlama")]
[Route("api/[controller]/[action]")]
[Produces("application/json")]
[Swashbuckle.AspNetCore.Annotations.SwaggerTag("Restoran rapor modülü: günlük/saatlik satışlar, ürün/garson/salon bazlı satışlar, gün sonu, iptaller vb.")]
public class RestaurantReportController : BaseController
{
    /// <summary>
    /// This MediatR dispatcher is used by every action. It is assigned only in the constructor and
    /// never changed afterwards in this class.
    /// </summary>
    private ISender _sender;
    /// <summary>
    /// The sender comes from dependency injection. ASP.NET Core creates a new controller instance
    /// for each request, so this field belongs to a single request.
    /// </summary>
    public RestaurantReportController(ISender sender)
    {
        _sender = sender;
    }

    /// <summary>
    /// Günlük satış grafiği (FaturaTarihi + FaturaSaati opsiyonel saat filtresi).
    /// </summary>
    [HttpGet]
    [Swashbuckle.AspNetCore.Annotations.SwaggerOperation(Summary = "Günlük satış grafiği", Description = "StartDate/EndDate ve opsiyonel StartTime/EndTime (FaturaTarihi, FaturaSaati) ile restoran satışları günlük gruplanır.")]
    [Swashbuckle.AspNetCore.Annotations.SwaggerResponse(200, "Başarılı.")]
    [Swashbuckle.AspNetCore.Annotations.SwaggerResponse(400, "Geçersiz istek.")]
    public async Task<IActionResult> DailySalesChart([FromQuery] DailySalesChartRequest request)
    {
        // The query string is bound into DailySalesChartRequest and sent to the handler registered
        // for that type. An exception thrown by the handler is not caught in this action.
        var result = await _sender.Send(request);
        // The result goes out with status 200 whatever it contains, so a failure the handler
        // reports inside its result still reaches the client as a successful response. The 400
        // listed in Swagger does not come from this line.
        return Ok(result);
    }

    /// <summary>
    /// Saatlik satış analizi (belirtilen tarihte saat bazında).
    /// </summary>
    [HttpGet]
    [Swashbuckle.AspNetCore.Annotations.SwaggerOperation(Summary = "Saatlik satış analizi", Description = "Belirtilen tarihte restoran satışları saat bazında.")]
    public async Task<IActionResult> HourlySalesAnalysis([FromQuery] HourlySalesAnalysisRequest request)
    {
        // Only HourlySalesAnalysisRequest reaches the handler. Splitting the sales of one date
        // into hours is done by that handler, not by this action.
        var result = await _sender.Send(request);
        return Ok(result);
    }

    /// <summary>
    /// Miktara göre genel satış analizi - ilk 20 (KayitTarihi tarih + saat opsiyonel).
    /// </summary>
    [HttpGet]
    [Swashbuckle.AspNetCore.Annotations.SwaggerOperation(Summary = "Miktara göre genel satış analizi", Description = "StartDate/EndDate ve opsiyonel StartTime/EndTime ile ilk 20 ürün (adet). Filtre: KayitTarihi.")]
    public async Task<IActionResult> GeneralSalesAnalysisByQuantity([FromQuery] GeneralSalesAnalysisByQuantityRequest request)
    {
        // The top-twenty limit is not applied in this action, so any change to that limit belongs
        // in the handler for GeneralSalesAnalysisByQuantityRequest.
        var result = await _sender.Send(request);
        return Ok(result);
    }

    /// <summary>
    /// Tutara göre genel satış analizi - ilk 20.
    /// </summary>
    [HttpGet]
    [Swashbuckle.AspNetCore.Annotations.SwaggerOperation(Summary = "Tutara göre genel satış analizi", Description = "StartDate/EndDate ve opsiyonel StartTime/EndTime ile satış tutarına göre ilk 20 ürün. Filtre: KayitTarihi.")]
    public async Task<IActionResult> GeneralSalesAnalysisByAmount([FromQuery] GeneralSalesAnalysisByAmountRequest request)
    {
        // This follows the same flow as the quantity ranking but goes through
        // GeneralSalesAnalysisByAmountRequest. The two rankings therefore come from separate
        // handlers and can drift apart if only one of them is changed.
        var result = await _sender.Send(request);
        return Ok(result);
    }

    /// <summary>
    /// Stok adına göre satışlar (Menu grubu + Kullanici).
    /// </summary>
    [HttpGet]
    [Swashbuckle.AspNetCore.Annotations.SwaggerOperation(Summary = "Stok adına göre satışlar", Description = "Menü grubu ve kullanıcı ile stok bazında satışlar.")]
    public async Task<IActionResult> SalesByStockName([FromQuery] SalesByStockNameRequest request)
    {
        // The menu group and user filters arrive as properties of SalesByStockNameRequest, bound
        // from the query string. A parameter left out of the query keeps that property's default
        // value.
        var result = await _sender.Send(request);
        return Ok(result);
    }

    /// <summary>
    /// Stok adına göre satışlar - kümülatif (stok kodu sıralı).
    /// </summary>
    [HttpGet]
    [Swashbuckle.AspNetCore.Annotations.SwaggerOperation(Summary = "Stok adına göre kümülatif satışlar", Description = "Stok bazında satışlar (kümülatif, stok kodu sıralı).")]
    public async Task<IActionResult> SalesByStockNameCumulative([FromQuery] SalesByStockNameCumulativeRequest request)
    {
        // This is dispatched to the handler for SalesByStockNameCumulativeRequest, which is
        // separate from the non-cumulative report's handler even though both list sales per stock.
        var result = await _sender.Send(request);
        return Ok(result);
    }

    /// <summary>
    /// Menü grubuna göre satışlar (KayitTarihi tarih + saat opsiyonel).
    /// </summary>
    [HttpGet]
    [Swashbuckle.AspNetCore.Annotations.SwaggerOperation(
        Summary = "Menü grubuna göre satışlar",
        Description = "StartDate/EndDate ve opsiyonel StartTime/EndTime ile menü grubu kodu bazında satışlar (KayitTarihi).")]
    public async Task<IActionResult> SalesByMenuGroup([FromQuery] SalesByMenuGroupRequest request)
    {
        // Query parameters are matched to SalesByMenuGroupRequest properties by name, ignoring
        // case, so StartDate and startdate bind to the same property.
        var result = await _sender.Send(request);
        return Ok(result);
    }

    /// <summary>
    /// Salona göre satışlar (FaturaTarihi + FaturaSaati opsiyonel saat filtresi).
    /// </summary>
    [HttpGet]
    [Swashbuckle.AspNetCore.Annotations.SwaggerOperation(
        Summary = "Salona göre satışlar",
        Description = "StartDate/EndDate ve opsiyonel StartTime/EndTime ile salon (masa grubu) bazında satışlar. Tarih: FaturaTarihi, saat: FaturaSaati.")]
    public async Task<IActionResult> SalesByHall([FromQuery] SalesByHallRequest request)
    {
        // The controller does no filtering of its own. The date and time columns this hall report
        // filters on are chosen only in the handler for SalesByHallRequest.
        var result = await _sender.Send(request);
        return Ok(result);
    }

    /// <summary>
    /// Masa tipine göre satışlar (FaturaTarihi + FaturaSaati opsiyonel).
    /// </summary>
    [HttpGet]
    [Swashbuckle.AspNetCore.Annotations.SwaggerOperation(
        Summary = "Masa tipine göre satışlar",
        Description = "StartDate/EndDate ve opsiyonel StartTime/EndTime ile masa tipi bazında satışlar. Tarih: FaturaTarihi, saat: FaturaSaati.")]
    public async Task<IActionResult> SalesByTableType([FromQuery] SalesByTableTypeRequest request)
    {
        // SalesByTableTypeRequest is sent to its handler, and the returned object is serialized to
        // JSON by the 200 response on the next line.
        var result = await _sender.Send(request);
        return Ok(result);
    }

    /// <summary>
    /// Garsona göre satışlar (KayitTarihi tarih + saat opsiyonel).
    /// </summary>
    [HttpGet]
    [Swashbuckle.AspNetCore.Annotations.SwaggerOperation(
        Summary = "Garsona göre satışlar",
        Description = "StartDate/EndDate ve opsiyonel StartTime/EndTime ile kullanıcı (garson) bazında satışlar (KayitTarihi).")]
    public async Task<IActionResult> SalesByWaiter([FromQuery] SalesByWaiterRequest request)
    {
        // Awaiting Send frees the request thread while the SalesByWaiterRequest handler runs. The
        // action then resumes only to wrap the result.
        var result = await _sender.Send(request);
        return Ok(result);
    }

    /// <summary>
    /// Kullanıcı listesi (raporlarda kullanıcı seçimi için). Id, KullanıcıAdı ve Adı döner.
    /// İsteğe bağlı ActiveOnly (varsayılan: true) ile sadece aktif kullanıcılar.
    /// </summary>
    [HttpGet]
    [Swashbuckle.AspNetCore.Annotations.SwaggerOperation(
        Summary = "Kullanıcı listesi (raporlar için)",
        Description = "Rapor ekranlarında kullanıcı seçimi için Id, KullanıcıAdı ve Adı döner. İsteğe bağlı ActiveOnly (varsayılan: true) ile sadece aktif kullanıcılar.")]
    [Swashbuckle.AspNetCore.Annotations.SwaggerResponse(200)]
    [Swashbuckle.AspNetCore.Annotations.SwaggerResponse(400)]
    public async Task<IActionResult> UserList([FromQuery] UserListForReportRequest request)
    {
        // UserListForReportRequest carries the optional ActiveOnly flag. When the query leaves it
        // out, the property's own default applies.
        var result = await _sender.Send(request);
        // The handler's Success flag chooses the status: true gives 200 and false gives 400. In
        // both cases the same result object is the body, so the client receives the handler's
        // output either way.
        return result.Success ? Ok(result) : BadRequest(result);
    }

    /// <summary>
    /// İkram kalemleri listesi (%100 indirimli). StartDate, EndDate ve opsiyonel StartTime, EndTime ile KayitTarihi aralığı.
    /// </summary>
    [HttpGet]
    [Swashbuckle.AspNetCore.Annotations.SwaggerOperation(
        Summary = "İkram kalemleri",
        Description = "StartDate/EndDate ve opsiyonel StartTime/EndTime ile KayitTarihi aralığında ikram (%100 indirimli) kalemler listesi (eski API ile uyumlu).")]
    public async Task<IActionResult> ComplimentaryItems([FromQuery] ComplimentaryItemsRequest request)
    {
        // The 100% discount rule that marks an item as complimentary is applied by the handler for
        // ComplimentaryItemsRequest, not by this action.
        var result = await _sender.Send(request);
        return Ok(result);
    }

    /// <summary>
    /// İkram kalemleri toplamı (Miktar, Fiyat ortalama, Tutar). StartDate, EndDate ve opsiyonel StartTime, EndTime ile KayitTarihi aralığı.
    /// </summary>
    [HttpGet]
    [Swashbuckle.AspNetCore.Annotations.SwaggerOperation(
        Summary = "İkram kalemleri toplamı",
        Description = "StartDate/EndDate ve opsiyonel StartTime/EndTime ile KayitTarihi aralığında ikram kalemleri toplamı. Yanıt: Miktar, Fiyat (ortalama), Tutar (eski API ile uyumlu).")]
    public async Task<IActionResult> ComplimentaryItemsTotal([FromQuery] ComplimentaryItemsTotalRequest request)
    {
        // The controller does not add up the rows from the ComplimentaryItems endpoint. Quantity,
        // average price and amount come straight from the handler for
        // ComplimentaryItemsTotalRequest.
        var result = await _sender.Send(request);
        return Ok(result);
    }

    /// <summary>
    /// Yazdırılmamış iptaller. StartDate, EndDate ve opsiyonel StartTime, EndTime ile KayitTarihi aralığı.
    /// </summary>
    [HttpGet]
    [Swashbuckle.AspNetCore.Annotations.SwaggerOperation(
        Summary = "Yazdırılmamış iptaller",
        Description = "Tarih aralığında henüz yazdırılmamış iptal kalemleri. StartDate/EndDate ve opsiyonel StartTime/EndTime (KayitTarihi) ile filtrelenir.")]
    public async Task<IActionResult> UnprintedCancellations([FromQuery] UnprintedCancellationsRequest request)
    {
        // Printed and unprinted cancellations use two different request types, so which endpoint
        // is called decides which set is read.
        var result = await _sender.Send(request);
        return Ok(result);
    }

    /// <summary>
    /// Yazdırılmış iptaller. StartDate, EndDate ve opsiyonel StartTime, EndTime ile KayitTarihi aralığı.
    /// </summary>
    [HttpGet]
    [Swashbuckle.AspNetCore.Annotations.SwaggerOperation(
        Summary = "Yazdırılmış iptaller",
        Description = "Tarih aralığında yazdırılmış iptal kalemleri. StartDate/EndDate ve opsiyonel StartTime/EndTime (KayitTarihi) ile filtrelenir.")]
    public async Task<IActionResult> PrintedCancellations([FromQuery] PrintedCancellationsRequest request)
    {
        // PrintedCancellationsRequest goes to its own handler, and the result is returned
        // unchanged with status 200.
        var result = await _sender.Send(request);
        return Ok(result);
    }

    /// <summary>
    /// Yazdırılmış iptaller toplamı. StartDate, EndDate ve opsiyonel StartTime, EndTime ile KayitTarihi aralığı.
    /// </summary>
    [HttpGet]
    [Swashbuckle.AspNetCore.Annotations.SwaggerOperation(
        Summary = "Yazdırılmış iptaller toplamı",
        Description = "Yazdırılmış iptallerin toplam tutarı. StartDate/EndDate ve opsiyonel StartTime/EndTime (KayitTarihi) ile filtrelenir.")]
    public async Task<IActionResult> PrintedCancellationsTotal([FromQuery] PrintedCancellationsTotalRequest request)
    {
        // This total is not computed here from the PrintedCancellations output. It comes from the
        // handler for PrintedCancellationsTotalRequest, which gets its own bound date and time
        // filter.
        var result = await _sender.Send(request);
        return Ok(result);
    }

    /// <summary>
    /// Açık masalar listesi. StartDate, EndDate ve opsiyonel StartTime, EndTime (KayitTarihi).
    /// </summary>
    [HttpGet]
    [Swashbuckle.AspNetCore.Annotations.SwaggerOperation(
        Summary = "Açık masalar",
        Description = "Tarih aralığında şu an açık masalar. Opsiyonel StartTime/EndTime ile saat filtresi (KayitTarihi).")]
    public async Task<IActionResult> OpenTables([FromQuery] OpenTablesRequest request)
    {
        // Open, closed and cancelled tables are three separate request types, each answered by its
        // own handler. This one sends OpenTablesRequest.
        var result = await _sender.Send(request);
        return Ok(result);
    }

    /// <summary>
    /// Kapalı masalar listesi. StartDate, EndDate ve opsiyonel StartTime, EndTime (KayitTarihi).
    /// </summary>
    [HttpGet]
    [Swashbuckle.AspNetCore.Annotations.SwaggerOperation(
        Summary = "Kapalı masalar",
        Description = "Tarih aralığında ödeme durumlu kapanan masalar. Opsiyonel StartTime/EndTime ile saat filtresi (KayitTarihi).")]
    public async Task<IActionResult> ClosedTables([FromQuery] ClosedTablesRequest request)
    {
        // ClosedTablesRequest is sent to its handler, and the result is passed back with status
        // 200 without any change.
        var result = await _sender.Send(request);
        return Ok(result);
    }

    /// <summary>
    /// İptal edilen masalar listesi. StartDate, EndDate ve opsiyonel StartTime, EndTime (KayitTarihi).
    /// </summary>
    [HttpGet]
    [Swashbuckle.AspNetCore.Annotations.SwaggerOperation(
        Summary = "İptal edilen masalar",
        Description = "Tarih aralığında iptal edilen masalar. Opsiyonel StartTime/EndTime ile saat filtresi (KayitTarihi).")]
    public async Task<IActionResult> CancelledTables([FromQuery] CancelledTablesRequest request)
    {
        // An empty result from the CancelledTablesRequest handler is still returned with status
        // 200; this action never produces 404.
        var result = await _sender.Send(request);
        return Ok(result);
    }

    /// <summary>
    /// Nakit gelir. Total = toplam tutar, Data = liste. Tarih + isteğe bağlı saat: StartTime/EndTime (08:30, 18:00 gibi) ile aralık filtrelenir.
    /// </summary>
    [HttpGet]
    [Swashbuckle.AspNetCore.Annotations.SwaggerOperation(
        Summary = "Nakit gelir",
        Description = "Tarih ve isteğe bağlı saat aralığında nakit gelir toplamı ve hareket listesi (Total + Data). HareketTipi G. StartDate/EndDate zorunlu; StartTime/EndTime opsiyonel (örn. 08:30, 18:00).")]
    public async Task<IActionResult> CashIncomeList([FromQuery] CashIncomeListRequest request)
    {
        // Both the Total and the Data parts of the response are built by the handler for
        // CashIncomeListRequest. The action only wraps them in a 200 response.
        var result = await _sender.Send(request);
        return Ok(result);
    }

    /// <summary>
    /// POS gelir. Total = toplam tutar, Data = liste. StartDate, EndDate.
    /// </summary>
    [HttpGet]
    [Swashbuckle.AspNetCore.Annotations.SwaggerOperation(
        Summary = "POS gelir",
        Description = "Tarih aralığında POS gelir toplamı ve hareket listesi (Total + Data).")]
    public async Task<IActionResult> IncomePosList([FromQuery] IncomePosListRequest request)
    {
        // IncomePosListRequest is sent to its handler, and the result, including its Total and
        // Data, is returned as it is.
        var result = await _sender.Send(request);
        return Ok(result);
    }

    /// <summary>
    /// EFT/havale gelir. Total = toplam tutar, Data = liste.
    /// </summary>
    [HttpGet]
    [Swashbuckle.AspNetCore.Annotations.SwaggerOperation(
        Summary = "EFT/havale gelir",
        Description = "EFT/havale gelir toplamı ve hareket listesi (Total + Data).")]
    public async Task<IActionResult> IncomeEftTransferList([FromQuery] IncomeEftTransferListRequest request)
    {
        // The query parameters this endpoint accepts are the bindable properties of
        // IncomeEftTransferListRequest. Any date or time filtering depends on which of those
        // properties the handler reads.
        var result = await _sender.Send(request);
        return Ok(result);
    }

    /// <summary>
    /// Nakit gider. Total = toplam tutar, Data = liste.
    /// </summary>
    [HttpGet]
    [Swashbuckle.AspNetCore.Annotations.SwaggerOperation(
        Summary = "Nakit gider",
        Description = "Nakit gider toplamı ve hareket listesi (Total + Data).")]
    public async Task<IActionResult> CashExpenseList([FromQuery] CashExpenseListRequest request)
    {
        // Cash income and cash expense are separate request types, so each side is read by its own
        // handler. This one sends CashExpenseListRequest.
        var result = await _sender.Send(request);
        return Ok(result);
    }

    /// <summary>
    /// Veresiye satışlar. Total = toplam tutar, Data = liste. StartDate, EndDate.
    /// </summary>
    [HttpGet]
    [Swashbuckle.AspNetCore.Annotations.SwaggerOperation(
        Summary = "Veresiye satışlar",
        Description = "Tarih aralığında veresiye satış toplamı ve listesi (Total + Data).")]
    public async Task<IActionResult> CreditSales([FromQuery] CreditSalesRequest request)
    {
        // CreditSalesRequest is sent to its handler, and the result is returned with status 200.
        var result = await _sender.Send(request);
        return Ok(result);
    }

    /// <summary>
    /// İndirim (Data = indirimli faturalar; Total = toplam indirim). StartDate, EndDate.
    /// </summary>
    [HttpGet]
    [Swashbuckle.AspNetCore.Annotations.SwaggerOperation(
        Summary = "İndirim",
        Description = "Tarih aralığında indirim toplamı ve indirimli faturalar listesi (Total + Data).")]
    public async Task<IActionResult> DiscountList([FromQuery] DiscountListRequest request)
    {
        // The total discount and the list of discounted invoices come back together from a single
        // DiscountListRequest handler call.
        var result = await _sender.Send(request);
        return Ok(result);
    }

    /// <summary>
    /// Yurt içi satış (SF, F). Total = toplam tutar, Data = liste. StartDate, EndDate.
    /// </summary>
    [HttpGet]
    [Swashbuckle.AspNetCore.Annotations.SwaggerOperation(
        Summary = "Yurt içi satış",
        Description = "Tarih aralığında yurt içi satış toplamı ve listesi (Total + Data). SF, F.")]
    public async Task<IActionResult> DomesticSalesTotalList([FromQuery] DomesticSalesTotalListRequest request)
    {
        // The SF and F codes in the description are applied by the handler for
        // DomesticSalesTotalListRequest, not by this action.
        var result = await _sender.Send(request);
        return Ok(result);
    }

    /// <summary>
    /// Restoran satış (SF, R). Total = toplam tutar, Data = liste. StartDate, EndDate.
    /// </summary>
    [HttpGet]
    [Swashbuckle.AspNetCore.Annotations.SwaggerOperation(
        Summary = "Restoran satış",
        Description = "Tarih aralığında restoran satış toplamı ve listesi (Total + Data). SF, R.")]
    public async Task<IActionResult> RestaurantSalesTotalList([FromQuery] RestaurantSalesTotalListRequest request)
    {
        // This differs from the domestic sales endpoint only in its request type, so the
        // separation between R and F records is made by the two handlers.
        var result = await _sender.Send(request);
        return Ok(result);
    }

    /// <summary>
    /// Ciro özeti: ciro, yurt içi satış ve restoran satış toplamları.
    /// </summary>
    [HttpGet]
    [Swashbuckle.AspNetCore.Annotations.SwaggerOperation(
        Summary = "Ciro özeti",
        Description = "Ciro, yurt içi satış ve restoran satış toplamları.")]
    public async Task<IActionResult> TurnoverSummary([FromQuery] TurnoverSummaryRequest request)
    {
        // One handler for TurnoverSummaryRequest returns turnover together with the domestic and
        // restaurant sales totals. The controller does not combine the results of the two list
        // endpoints.
        var result = await _sender.Send(request);
        return Ok(result);
    }

    /// <summary>
    /// Genel toplam / Ciro (Total + Data). Restoran satış ve fatura listesi; SF, R, iptal hariç. StartDate, EndDate; isteğe bağlı StartTime, EndTime (08:30, 18:00 gibi).
    /// </summary>
    [HttpGet]
    [Swashbuckle.AspNetCore.Annotations.SwaggerOperation(
        Summary = "Genel toplam (Ciro)",
        Description = "Tarih ve isteğe bağlı saat aralığında restoran satış toplamı ve fatura listesi (Total + Data). SF, R, iptal hariç. StartTime/EndTime opsiyonel (örn. 08:30, 18:00).")]
    public async Task<IActionResult> DayEndGeneralTotal([FromQuery] DayEndGeneralTotalRequest request)
    {
        // The cancellation exclusion and the SF and R codes in the description are enforced in the
        // handler for DayEndGeneralTotalRequest. This action passes the bound request through.
        var result = await _sender.Send(request);
        return Ok(result);
    }

    /// <summary>
    /// POS (dışı) gider. Total = toplam tutar, Data = liste. StartDate, EndDate.
    /// </summary>
    [HttpGet]
    [Swashbuckle.AspNetCore.Annotations.SwaggerOperation(
        Summary = "POS gider",
        Description = "Tarih aralığında POS (dışı) gider toplamı ve hareket listesi (Total + Data).")]
    public async Task<IActionResult> DayEndPosExpenseTotal([FromQuery] DayEndPosExpenseTotalRequest request)
    {
        // DayEndPosExpenseTotalRequest is sent to its handler, and the Total and Data it produces
        // are returned unchanged.
        var result = await _sender.Send(request);
        return Ok(result);
    }

    /// <summary>
    /// Banka işlemleri özeti: tarih aralığında hesap bazında gelir ve gider.
    /// </summary>
    [HttpGet]
    [Swashbuckle.AspNetCore.Annotations.SwaggerOperation(
        Summary = "Banka işlemleri özeti",
        Description = "Tarih aralığında hesap bazında gelir ve gider.")]
    public async Task<IActionResult> BankTransactionsSummary([FromQuery] BankTransactionsSummaryRequest request)
    {
        // Grouping income and expense by account is done in the handler for
        // BankTransactionsSummaryRequest. This action only returns its output.
        var result = await _sender.Send(request);
        return Ok(result);
    }

    /// <summary>
    /// Gelir-Gider Bakiye Özeti. TOTAL BAKİYE, NAKİT BAKİYESİ, KART BAKİYESİ, EFT HAVALE BAKİYESİ. Tarih + isteğe bağlı saat: StartTime/EndTime.
    /// </summary>
    [HttpGet]
    [Swashbuckle.AspNetCore.Annotations.SwaggerOperation(
        Summary = "Gelir-Gider bakiye özeti",
        Description = "Tarih aralığında TOTAL BAKİYE, NAKİT BAKİYESİ, KART BAKİYESİ, EFT HAVALE BAKİYESİ. StartDate, EndDate; isteğe bağlı StartTime, EndTime. Format: dd.MM.yyyy, HH:mm:ss.")]
    [Swashbuckle.AspNetCore.Annotations.SwaggerResponse(200)]
    [Swashbuckle.AspNetCore.Annotations.SwaggerResponse(400)]
    public async Task<IActionResult> IncomeExpenseBalance([FromQuery] IncomeExpenseBalanceRequest request)
    {
        // The handler for IncomeExpenseBalanceRequest reports failure through the result's Success
        // flag rather than through a status code, so the next line turns that flag into a status.
        var result = await _sender.Send(request);
        // When Success is false the response is 400 with the handler's result as its body;
        // otherwise it is 200. The body has the same type in both cases.
        return result.Success ? Ok(result) : BadRequest(result);
    }

    /// <summary>
    /// Kredi kartı gider. Total = toplam tutar, Data = liste.
    /// </summary>
    [HttpGet]
    [Swashbuckle.AspNetCore.Annotations.SwaggerOperation(
        Summary = "Kredi kartı gider",
        Description = "Kredi kartı gider toplamı ve hareket listesi (Total + Data).")]
    public async Task<IActionResult> ExpenseCreditCardList([FromQuery] ExpenseCreditCardListRequest request)
    {
        // ExpenseCreditCardListRequest is sent to its handler, and the result is returned with
        // status 200.
        var result = await _sender.Send(request);
        return Ok(result);
    }

    /// <summary>
    /// EFT/havale gider. Total = toplam tutar, Data = liste.
    /// </summary>
    [HttpGet]
    [Swashbuckle.AspNetCore.Annotations.SwaggerOperation(
        Summary = "EFT/havale gider",
        Description = "EFT/havale gider toplamı ve hareket listesi (Total + Data).")]
    public async Task<IActionResult> ExpenseEftTransferList([FromQuery] ExpenseEftTransferListRequest request)
    {
        // Together with the cash and credit card expense endpoints, this covers expense payments
        // through separate request types. This one sends ExpenseEftTransferListRequest.
        var result = await _sender.Send(request);
        return Ok(result);
    }

    /// <summary>
    /// Restoran rapor modülü test uç noktası.
    /// </summary>
    [HttpGet]
    [Swashbuckle.AspNetCore.Annotations.SwaggerOperation(Summary = "Test", Description = "Restoran rapor modülü test uç noktası.")]
    public async Task<IActionResult> Test()
    {
        // The request is created here instead of being bound from the query string, so query
        // parameters sent to this endpoint have no effect. The class-level role requirement still
        // applies.
        var result = await _sender.Send(new RestaurantReportTestRequest());
        // The test handler's result is returned with status 200.
        return Ok(result);
    }

    /// <summary>
    /// Adisyon fiş listesi (açık, kapalı, iptal).
    /// </summary>
    [HttpGet]
    [Swashbuckle.AspNetCore.Annotations.SwaggerOperation(
        Summary = "Adisyon fiş listesi",
        Description = "Tarih aralığında tüm adisyon fişleri (açık, kapalı, iptal). MasaAdi, FisDurumu, OdemeDurumu (Kasa/POS/Kasa ve POS/Tahsilat YOK), Tutar, İkram/İptal toplamları vb. ExcludeCashReceipts: nakit fişleri hariç (yetki).")]
    [Swashbuckle.AspNetCore.Annotations.SwaggerResponse(200, "Başarılı.")]
    [Swashbuckle.AspNetCore.Annotations.SwaggerResponse(400, "Geçersiz istek.")]
    public async Task<IActionResult> CheckList([FromQuery] CheckListRequest request)
    {
        // Open, closed and cancelled checks are all returned by the single handler for
        // CheckListRequest. The ExcludeCashReceipts value is passed to it exactly as bound from
        // the query.
        var result = await _sender.Send(request);
        return Ok(result);
    }

    /// <summary>
    /// Adisyon fiş kalemleri. Belirtilen MasaID ve AdisyonNo için fiş satırları.
    /// </summary>
    [HttpGet]
    [Swashbuckle.AspNetCore.Annotations.SwaggerOperation(
        Summary = "Adisyon fiş kalemleri",
        Description = "Belirtilen MasaID ve AdisyonNo için fiş satırları (ürün, miktar, fiyat, tutar, indirim vb.).")]
    [Swashbuckle.AspNetCore.Annotations.SwaggerResponse(200, "Başarılı.")]
    [Swashbuckle.AspNetCore.Annotations.SwaggerResponse(400, "Geçersiz istek.")]
    public async Task<IActionResult> CheckDetails([FromQuery] CheckDetailsRequest request)
    {
        // CheckDetailsRequest carries the MasaID and AdisyonNo that identify one check. If either
        // is missing from the query, it keeps its default value, and the handler decides what that
        // produces.
        var result = await _sender.Send(request);
        return Ok(result);
    }

    /// <summary>
    /// Gün sonu raporu (kasa kapat).
    /// Tek çağrıda: nakit/POS/banka tahsilat ve tediye, toplamlar, bakiye, yurtiçi satış, kasa ve banka bakiyeleri, veresiye listesi.
    /// İsterseniz IncludeDetailRows= (detay satırları), IncludeCashAndBankBalances= (kasa/banka bakiyeleri), ExcludeCashReceipts= (nakit fiş yetkisi) parametrelerini kullanın.
    /// </summary>
    [HttpGet]
    [Swashbuckle.AspNetCore.Annotations.SwaggerOperation(
        Summary = "Gün sonu / Kasa raporu",
        Description = "Tek çağrıda gün sonu raporu: nakit/POS/banka tahsilat ve tediye, toplamlar, bakiye, yurtiçi satış, kasa ve banka bakiyeleri, veresiye listesi. IncludeDetailRows: detay satırları; IncludeCashAndBankBalances: kasa/banka bakiyeleri; ExcludeCashReceipts: nakit fiş yetkisi.")]
    [Swashbuckle.AspNetCore.Annotations.SwaggerResponse(200, "Başarılı.")]
    [Swashbuckle.AspNetCore.Annotations.SwaggerResponse(400, "Geçersiz istek.")]
    public async Task<IActionResult> DayEndReport([FromQuery] DayEndReportRequest request)
    {
        // The IncludeDetailRows, IncludeCashAndBankBalances and ExcludeCashReceipts switches are
        // bound into DayEndReportRequest and read by its handler. The combined report comes back
        // as a single 200 response.
        var result = await _sender.Send(request);
        return Ok(result);
    }

    /// <summary>
    /// Gün sonu raporu (kullanıcı bazlı). UserNames ve UserIds boşsa tüm kullanıcılar; doluysa sadece belirtilen kullanıcıların verisi.
    /// </summary>
    [HttpGet]
    [Swashbuckle.AspNetCore.Annotations.SwaggerOperation(
        Summary = "Gün sonu raporu (kullanıcı bazlı)",
        Description = "Gün sonu raporu; kullanıcı filtresi opsiyonel. UserNames ve UserIds boşsa tüm kullanıcılar. UserNames=ahmet&UserNames=mehmet veya UserIds=1&UserIds=2 ile birden fazla kullanıcı; hem ad hem ID birlikte kullanılabilir. Yanıt DayEndReport ile aynı.")]
    [Swashbuckle.AspNetCore.Annotations.SwaggerResponse(200, "Başarılı.")]
    [Swashbuckle.AspNetCore.Annotations.SwaggerResponse(400, "Geçersiz istek.")]
    public async Task<IActionResult> DayEndReportByUser([FromQuery] ZensaRo.Application.Features.RestaurantReport.DayEndReportByUser.DayEndReportByUserRequest request)
    {
        // The request type is written with its full namespace because that namespace is not among
        // the using directives at the top. Repeated query keys, such as UserIds=1&UserIds=2, are
        // bound into collection properties by ASP.NET Core model binding.
        var result = await _sender.Send(request);
        // This action always returns 200, even though the Swagger attributes also list 400.
        return Ok(result);
    }

    /// <summary>
    /// Yönetici ekranı özeti: 8 kart toplam + tarih aralığında tahsilat detayı + günlük satış detayı.
    /// Kartlar: Satış, Alış, Tahsilat, Ödeme, Gider, Stok Satış, Kasa Bakiye, Banka Bakiye.
    /// BaslangicSaati/BitisSaati ile gün/saat aralığı filtrelenebilir (örnek: 08:00 veya 08:00:00).
    /// </summary>
    [HttpGet]
    [Swashbuckle.AspNetCore.Annotations.SwaggerOperation(
        Summary = "Yönetici ekranı özeti",
        Description = "8 kart toplam (Satış, Alış, Tahsilat, Ödeme, Gider, Stok Satış, Kasa Bakiye, Banka Bakiye), tahsilat detayı ve günlük satış detayı. Tarih: dd.MM.yyyy veya yyyy-MM-dd. Opsiyonel BaşlangıçSaati/BitişSaati (örn: 08:00 veya 08:00:00).")]
    [Swashbuckle.AspNetCore.Annotations.SwaggerResponse(200, "Başarılı.")]
    [Swashbuckle.AspNetCore.Annotations.SwaggerResponse(400, "Geçersiz istek.")]
    public async Task<IActionResult> ManagerScreenSummary([FromQuery] ManagerScreenSummaryRequest request)
    {
        // The date and time styles in the description are not parsed in this action.
        // ManagerScreenSummaryRequest is passed to its handler, which reports failure through the
        // result's Success flag.
        var result = await _sender.Send(request);
        // As with UserList and IncomeExpenseBalance, Success false maps to 400 and true to 200,
        // and the same result object is the body in both cases.
        return result.Success ? Ok(result) : BadRequest(result);
    }
}
