/*
 * Exposes the pre-accounting reports as authorised HTTP GET endpoints. Each endpoint binds its
 * query string into a request object and forwards it through MediatR's ISender to whichever
 * handler is registered for that request type. No report logic sits here: every action awaits a
 * single Send call and wraps the handler's result in a JSON response. Actions before the manager
 * summary always answer 200 with whatever the handler returned. From the manager summary onward,
 * actions read a Success flag on the response and answer 400 with the same body when it is false.
 * The only shared state is the injected sender, and no action depends on another having run first.
 */
using ZensaRo.Application.Features.PreAccounting.BankAccountDirectory;
using ZensaRo.Application.Features.PreAccounting.BankAccountTransactions;
using ZensaRo.Application.Features.PreAccounting.CashExpenseTotal;
using ZensaRo.Application.Features.PreAccounting.CashIncomeTotal;
using ZensaRo.Application.Features.PreAccounting.CheckPromissoryNoteList;
using ZensaRo.Application.Features.PreAccounting.CaseListForReport;
using ZensaRo.Application.Features.PreAccounting.CaseTransactionReport;
using ZensaRo.Application.Features.PreAccounting.CustomerAddressList;
using ZensaRo.Application.Features.PreAccounting.CustomerBalanceList;
using ZensaRo.Application.Features.PreAccounting.CustomerTransactionDetail;
using ZensaRo.Application.Features.PreAccounting.CustomerListForReport;
using ZensaRo.Application.Features.PreAccounting.GetCustomerTransactionListForReport;
using ZensaRo.Application.Features.PreAccounting.DiscountTotal;
using ZensaRo.Application.Features.PreAccounting.DomesticDispatchTotal;
using ZensaRo.Application.Features.PreAccounting.DomesticSalesTotal;
using ZensaRo.Application.Features.PreAccounting.InvoiceDetail;
using ZensaRo.Application.Features.PreAccounting.GetInvoiceDetailForReport;
using ZensaRo.Application.Features.PreAccounting.ManagerScreenSummary;
using ZensaRo.Application.Features.PreAccounting.StockBalanceList;
using ZensaRo.Application.Features.PreAccounting.StockPriceList;
using ZensaRo.Application.Features.PreAccounting.ExpenseCashTotal;
using ZensaRo.Application.Features.PreAccounting.ExpenseCreditCard;
using ZensaRo.Application.Features.PreAccounting.ExpenseEftTransfer;
using ZensaRo.Application.Features.PreAccounting.ExpenseGeneralTotal;
using ZensaRo.Application.Features.PreAccounting.IncomeCashTotal;
using ZensaRo.Application.Features.PreAccounting.IncomeExpenseBalance;
using ZensaRo.Application.Features.PreAccounting.IncomeEftTransfer;
using ZensaRo.Application.Features.PreAccounting.IncomeGeneralTotal;
using ZensaRo.Application.Features.PreAccounting.IncomePos;
using ZensaRo.Application.Features.PreAccounting.PreAccountingTest;
using ZensaRo.Application.Features.PreAccounting.TopCreditorsList;
using ZensaRo.Application.Features.PreAccounting.TopDebtorsList;
using ZensaRo.Application.Features.PreAccounting.TopSellingProductsList;
using ZensaRo.Application.Features.PreAccounting.Turnover;
using MediatR;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Swashbuckle.AspNetCore.Annotations;

namespace ZensaRo.Api.Controllers;

/// <summary>
/// ApiController makes ASP.NET Core answer 400 with a problem-details body when query binding or
/// validation attributes on a request fail, so an action body runs only for a valid model. The role
/// check runs before any action, so callers outside that role get 401 or 403 and no handler is
/// invoked. The route takes the controller name without its suffix plus the method name, so
/// StockPriceList is served at api/PreAccountingReport/StockPriceList, and renaming a method
/// changes its URL.
/// </summary>
[ApiController]
[Authorize(Roles = "MobilRaporlama")]
[Route("api/[controller]/[action]")]
[Produces("application/json")]
[SwaggerTag("Ön muhasebe Raporu")]
public class PreAccountingReportController : BaseController
{
    /// <summary>
    /// MediatR dispatcher; each action hands it one request and gets back the response type that
    /// request declares. It is the only field and is never reassigned after construction.
    /// </summary>
    private readonly ISender sender;

    /// <summary>
    /// Filled by dependency injection, so ISender must be registered in the service container or
    /// the controller cannot be created for any of its actions.
    /// </summary>
    public PreAccountingReportController(ISender sender)
    {
        this.sender = sender;
    }

    /// <summary>
    /// Query parameters are matched to StockPriceListRequest properties by name; any the client
    /// omits keep whatever default the request type assigns, and those defaults are what the
    /// handler sees.
    /// </summary>
    [HttpGet]
    [SwaggerOperation(Summary = "Stok fiyat listesi", Description = "Fiyat ve bakiye bilgili sayfalanmış stok listesi döner.")]
    [SwaggerResponse(200, "Başarılı.")]
    [SwaggerResponse(400, "Geçersiz istek.")]
    public async Task<IActionResult> StockPriceList([FromQuery] StockPriceListRequest request)
    {
        // Send resolves the one handler registered for this request's type; if none is registered,
        // MediatR throws and the call fails rather than returning an empty report.
        var response = await sender.Send(request);
        // Ok wraps the handler result unchanged, so any result from this handler, empty or not,
        // reaches the client with status 200. The 400 listed above comes only from model
        // validation, never from this method.
        return Ok(response);
    }

    /// <summary>
    /// Same bind, send and wrap sequence as StockPriceList; only the request type, and therefore
    /// the handler reached, differs.
    /// </summary>
    [HttpGet]
    [SwaggerOperation(Summary = "Stok bakiye listesi", Description = "Sayfalanmış stok bakiye listesi döner.")]
    [SwaggerResponse(200, "Başarılı.")]
    [SwaggerResponse(400, "Geçersiz istek.")]
    public async Task<IActionResult> StockBalanceList([FromQuery] StockBalanceListRequest request)
    {
        var response = await sender.Send(request);
        return Ok(response);
    }

    /// <summary>
    /// Address rows are produced entirely by the handler for CustomerAddressListRequest; this
    /// action adds no filtering or paging of its own.
    /// </summary>
    [HttpGet]
    [SwaggerOperation(Summary = "Cari adres listesi", Description = "Sayfalanmış cari adres listesi döner.")]
    [SwaggerResponse(200, "Başarılı.")]
    [SwaggerResponse(400, "Geçersiz istek.")]
    public async Task<IActionResult> CustomerAddressList([FromQuery] CustomerAddressListRequest request)
    {
        var response = await sender.Send(request);
        return Ok(response);
    }

    /// <summary>
    /// Balances are computed by the handler; the controller neither sums nor rounds anything, so
    /// the JSON carries exactly what the handler returns.
    /// </summary>
    [HttpGet]
    [SwaggerOperation(Summary = "Cari bakiye listesi", Description = "Sayfalanmış cari bakiye listesi döner.")]
    [SwaggerResponse(200, "Başarılı.")]
    [SwaggerResponse(400, "Geçersiz istek.")]
    public async Task<IActionResult> CustomerBalanceList([FromQuery] CustomerBalanceListRequest request)
    {
        var response = await sender.Send(request);
        return Ok(response);
    }

    /// <summary>
    /// TopDebtorsList and TopCreditorsList have the same shape but send distinct request types, so
    /// each reaches its own handler, and the ranking by debt is decided there.
    /// </summary>
    [HttpGet]
    [SwaggerOperation(Summary = "En çok borçlular listesi", Description = "En yüksek borcu olan carilerin sayfalanmış listesi döner.")]
    [SwaggerResponse(200, "Başarılı.")]
    [SwaggerResponse(400, "Geçersiz istek.")]
    public async Task<IActionResult> TopDebtorsList([FromQuery] TopDebtorsListRequest request)
    {
        var response = await sender.Send(request);
        return Ok(response);
    }

    /// <summary>
    /// The ranking by credit is decided by the TopCreditorsListRequest handler; swapping the
    /// request type here would silently return the debtor ranking instead.
    /// </summary>
    [HttpGet]
    [SwaggerOperation(Summary = "En çok alacaklılar listesi", Description = "En yüksek alacağı olan carilerin sayfalanmış listesi döner.")]
    [SwaggerResponse(200, "Başarılı.")]
    [SwaggerResponse(400, "Geçersiz istek.")]
    public async Task<IActionResult> TopCreditorsList([FromQuery] TopCreditorsListRequest request)
    {
        var response = await sender.Send(request);
        return Ok(response);
    }

    /// <summary>
    /// The method name, not the request type, sets the route, so this is reached at
    /// api/PreAccountingReport/GetCustomerList. The paging bounds, search and ActiveOnly default
    /// described above are not applied in this method; the request is forwarded exactly as bound.
    /// </summary>
    [HttpGet]
    [SwaggerOperation(
        Summary = "Cari listesi (rapor için)",
        Description = "Cari hareket detayı vb. raporlarda cari seçimi için kullanılır. Sayfalama: PageNumber (1 tabanlı, varsayılan 1), PageSize (varsayılan 20, max 500). Search ile cari kodu veya cari adı üzerinde arama. Response'da totalCount, totalPages, hasNextPage, hasPreviousPage döner. ActiveOnly=true (varsayılan) ile sadece aktif cariler döner."
    )]
    [SwaggerResponse(200, "Başarılı.")]
    [SwaggerResponse(400, "Geçersiz istek.")]
    public async Task<IActionResult> GetCustomerList([FromQuery] CustomerListForReportRequest request)
    {
        var response = await sender.Send(request);
        return Ok(response);
    }

    /// <summary>
    /// The path again comes from the method name,
    /// api/PreAccountingReport/GetCustomerTransactionList, not from the longer request type name.
    /// </summary>
    [HttpGet]
    [SwaggerOperation(
        Summary = "Cari hareket listesi (tarihe göre son işlemler)",
        Description =
            "Ön muhasebe raporu için tarihe göre sıralanmış cari hareket listesi döner. Varsayılan: son 10 işlem. PageNumber ve PageSize ile sayfalama yapılabilir."
    )]
    [SwaggerResponse(200, "Cari hareket listesi getirildi.")]
    [SwaggerResponse(400, "Geçersiz istek.")]
    public async Task<IActionResult> GetCustomerTransactionList(
        [FromQuery] GetCustomerTransactionListForReportRequest request
    )
    {
        var response = await sender.Send(request);
        return Ok(response);
    }

    /// <summary>
    /// Date, time and customer filters all travel inside CustomerTransactionDetailRequest; whether
    /// an absent filter is skipped is decided by the handler, since this action passes the bound
    /// object through untouched.
    /// </summary>
    [HttpGet]
    [SwaggerOperation(
        Summary = "Cari hareket detayı",
        Description = "Sayfalanmış cari hareket listesi döner. StartDate/EndDate ile tarih aralığı, StartTime/EndTime ile saat (opsiyonel), CariIds ile bir veya daha fazla cari ID'ye göre filtreleme yapılabilir. Tarih veya CariIds gönderilmezse ilgili filtre uygulanmaz."
    )]
    [SwaggerResponse(200, "Başarılı.")]
    [SwaggerResponse(400, "Geçersiz istek.")]
    public async Task<IActionResult> CustomerTransactionDetail([FromQuery] CustomerTransactionDetailRequest request)
    {
        var response = await sender.Send(request);
        return Ok(response);
    }

    /// <summary>
    /// Turnover sends the date range as bound; a missing or reversed range reaches the handler
    /// unchanged unless validation on the request type rejects it first.
    /// </summary>
    [HttpGet]
    [SwaggerOperation(Summary = "Ciro (satış özeti)", Description = "Tarih aralığına göre fatura/ciro listesi döner.")]
    [SwaggerResponse(200, "Başarılı.")]
    [SwaggerResponse(400, "Geçersiz istek.")]
    public async Task<IActionResult> Turnover([FromQuery] TurnoverRequest request)
    {
        var response = await sender.Send(request);
        return Ok(response);
    }

    /// <summary>
    /// Like the other list actions, this returns 200 with the handler result and never inspects it.
    /// </summary>
    [HttpGet]
    [SwaggerOperation(Summary = "En çok satan ürünler listesi", Description = "En çok satan ürünlerin sayfalanmış listesi döner.")]
    [SwaggerResponse(200, "Başarılı.")]
    [SwaggerResponse(400, "Geçersiz istek.")]
    public async Task<IActionResult> TopSellingProductsList([FromQuery] TopSellingProductsListRequest request)
    {
        var response = await sender.Send(request);
        return Ok(response);
    }

    /// <summary>
    /// InvoiceDetail and GetInvoiceDetail sit side by side but send different request types, so
    /// they reach different handlers and can return different JSON shapes even though both describe
    /// one invoice.
    /// </summary>
    [HttpGet]
    [SwaggerOperation(Summary = "Fatura detayı", Description = "Belge numarasına göre fatura satırları döner.")]
    [SwaggerResponse(200, "Başarılı.")]
    [SwaggerResponse(400, "Geçersiz istek.")]
    public async Task<IActionResult> InvoiceDetail([FromQuery] InvoiceDetailRequest request)
    {
        var response = await sender.Send(request);
        return Ok(response);
    }

    /// <summary>
    /// Served at api/PreAccountingReport/GetInvoiceDetail; any match with the response shape of
    /// another endpoint depends on the handler for GetInvoiceDetailForReportRequest, not on
    /// anything in this method.
    /// </summary>
    [HttpGet]
    [SwaggerOperation(
        Summary = "Fatura detay (ID ile)",
        Description = "FaturaID ile fatura üst bilgisi ve satırlarını döner. /api/Invoice/GetInvoiceInformation ile aynı response yapısı."
    )]
    [SwaggerResponse(200, "Başarılı.")]
    [SwaggerResponse(400, "Geçersiz istek.")]
    public async Task<IActionResult> GetInvoiceDetail([FromQuery] GetInvoiceDetailForReportRequest request)
    {
        var response = await sender.Send(request);
        return Ok(response);
    }

    /// <summary>
    /// Cheques and promissory notes come from one request type, so both kinds arrive in a single
    /// response.
    /// </summary>
    [HttpGet]
    [SwaggerOperation(Summary = "Çek ve senet listesi", Description = "Tarih aralığına göre çek/senet listesi döner.")]
    [SwaggerResponse(200, "Başarılı.")]
    [SwaggerResponse(400, "Geçersiz istek.")]
    public async Task<IActionResult> CheckPromissoryNoteList([FromQuery] CheckPromissoryNoteListRequest request)
    {
        var response = await sender.Send(request);
        return Ok(response);
    }

    /// <summary>
    /// Served at api/PreAccountingReport/GetCaseList; the filter to active records is the
    /// handler's, and this action sends CaseListForReportRequest as bound.
    /// </summary>
    [HttpGet]
    [SwaggerOperation(
        Summary = "Kasa listesi (rapor için)",
        Description = "Kasa hareket raporunda kasa seçimi için kullanılır. Aktif kasa kayıtlarını döner. Bu endpoint PreAccountingReportController'a aittir ve CaseController'dan bağımsızdır."
    )]
    [SwaggerResponse(200, "Başarılı.")]
    [SwaggerResponse(400, "Geçersiz istek.")]
    public async Task<IActionResult> GetCaseList([FromQuery] CaseListForReportRequest request)
    {
        var response = await sender.Send(request);
        return Ok(response);
    }

    /// <summary>
    /// The OR combination of the ids and names filters, and the paging limits, live in the handler;
    /// this method only binds and forwards.
    /// </summary>
    [HttpGet]
    [SwaggerOperation(
        Summary = "Kasa hareket raporu",
        Description = "Tarih aralığına göre kasa hareket raporu döner. KasaIds (ID) veya KasaNames (kasa adı) ile bir veya daha fazla kasa filtrelenebilir; ikisi birlikte kullanılırsa OR mantığı uygulanır. Hiçbiri gönderilmezse tüm kasalar dahil edilir. Sayfalama: PageNumber (1 tabanlı), PageSize (varsayılan 20, max 500). Flutter için response'da totalCount, totalPages, hasNextPage, hasPreviousPage alanları döner."
    )]
    [SwaggerResponse(200, "Başarılı.")]
    [SwaggerResponse(400, "Geçersiz istek.")]
    public async Task<IActionResult> CaseTransactionReport([FromQuery] CaseTransactionReportRequest request)
    {
        var response = await sender.Send(request);
        return Ok(response);
    }

    /// <summary>
    /// Takes no parameters: a fresh BankAccountDirectoryRequest is built on every call, so any
    /// query string is ignored and the handler always receives that type's default values.
    /// </summary>
    [HttpGet]
    [SwaggerOperation(Summary = "Banka hesap rehberi", Description = "Banka hesapları listesi döner.")]
    [SwaggerResponse(200, "Başarılı.")]
    [SwaggerResponse(400, "Geçersiz istek.")]
    public async Task<IActionResult> BankAccountDirectory()
    {
        // Because the request is constructed here rather than bound, model validation has nothing
        // to reject, and the 400 listed above cannot come from binding this request.
        var response = await sender.Send(new BankAccountDirectoryRequest());
        return Ok(response);
    }

    /// <summary>
    /// The account id and optional dates arrive by query binding; an omitted id reaches the handler
    /// as the property's default value unless the request type marks it required.
    /// </summary>
    [HttpGet]
    [SwaggerOperation(
        Summary = "Banka hesap hareketleri",
        Description = "Hesap id'sine göre banka hareketleri döner; isteğe bağlı tarih aralığı filtresi uygulanabilir."
    )]
    [SwaggerResponse(200, "Başarılı.")]
    [SwaggerResponse(400, "Geçersiz istek.")]
    public async Task<IActionResult> BankAccountTransactions([FromQuery] BankAccountTransactionsRequest request)
    {
        var response = await sender.Send(request);
        return Ok(response);
    }

    /// <summary>
    /// Cash income and cash expense totals still belong to the group that always returns 200; they
    /// do not check a Success flag, unlike the income and expense actions further down.
    /// </summary>
    [HttpGet]
    [SwaggerOperation(
        Summary = "Kasa giriş toplamı",
        Description =
            "İşlem tarihi (IslemTarihi) için başlangıç/bitiş tarih ve saat aralığına göre kasa giriş listesi döner. StartDate/EndDate zorunlu, StartTime/EndTime opsiyoneldir; saatler aynıysa tüm gün kabul edilir."
    )]
    [SwaggerResponse(200, "Başarılı.")]
    [SwaggerResponse(400, "Geçersiz istek.")]
    public async Task<IActionResult> CashIncomeTotal([FromQuery] CashIncomeTotalRequest request)
    {
        var response = await sender.Send(request);
        return Ok(response);
    }

    /// <summary>
    /// Mirrors CashIncomeTotal with its own request type and handler; the two must be kept in step
    /// if the time-range behaviour described above changes.
    /// </summary>
    [HttpGet]
    [SwaggerOperation(
        Summary = "Kasa çıkış toplamı",
        Description =
            "İşlem tarihi (IslemTarihi) için başlangıç/bitiş tarih ve saat aralığına göre kasa çıkış listesi döner. StartDate/EndDate zorunlu, StartTime/EndTime opsiyoneldir; saatler aynıysa tüm gün kabul edilir."
    )]
    [SwaggerResponse(200, "Başarılı.")]
    [SwaggerResponse(400, "Geçersiz istek.")]
    public async Task<IActionResult> CashExpenseTotal([FromQuery] CashExpenseTotalRequest request)
    {
        var response = await sender.Send(request);
        return Ok(response);
    }

    /// <summary>
    /// Discount rows are returned as the handler builds them, wrapped in 200.
    /// </summary>
    [HttpGet]
    [SwaggerOperation(Summary = "İndirim toplamı", Description = "Tarih aralığına göre indirim listesi döner.")]
    [SwaggerResponse(200, "Başarılı.")]
    [SwaggerResponse(400, "Geçersiz istek.")]
    public async Task<IActionResult> DiscountTotal([FromQuery] DiscountTotalRequest request)
    {
        var response = await sender.Send(request);
        return Ok(response);
    }

    /// <summary>
    /// The required date and optional hours are enforced, if at all, by the request type or its
    /// handler; this action forwards them unchanged.
    /// </summary>
    [HttpGet]
    [SwaggerOperation(
        Summary = "Yurt içi satış toplamı",
        Description =
            "FaturaTarihi ve FaturaSaati (opsiyonel) aralığına göre yurt içi satış listesi döner. Tarih zorunlu, başlangıç/bitiş saati isteğe bağlıdır."
    )]
    [SwaggerResponse(200, "Başarılı.")]
    [SwaggerResponse(400, "Geçersiz istek.")]
    public async Task<IActionResult> DomesticSalesTotal([FromQuery] DomesticSalesTotalRequest request)
    {
        var response = await sender.Send(request);
        return Ok(response);
    }

    /// <summary>
    /// Same pattern as DomesticSalesTotal, but the separate request type routes it to the dispatch
    /// handler.
    /// </summary>
    [HttpGet]
    [SwaggerOperation(
        Summary = "Yurt içi irsaliye toplamı",
        Description =
            "FaturaTarihi ve FaturaSaati (opsiyonel) aralığına göre yurt içi irsaliye listesi döner. Tarih zorunlu, başlangıç/bitiş saati isteğe bağlıdır."
    )]
    [SwaggerResponse(200, "Başarılı.")]
    [SwaggerResponse(400, "Geçersiz istek.")]
    public async Task<IActionResult> DomesticDispatchTotal([FromQuery] DomesticDispatchTotalRequest request)
    {
        var response = await sender.Send(request);
        return Ok(response);
    }

    /// <summary>
    /// From here on, every action reads the handler's Success flag, so each of these response types
    /// must expose a boolean Success property for the code to compile.
    /// </summary>
    [HttpGet]
    [SwaggerOperation(
        Summary = "Ön muhasebe: Yönetici ekranı özeti",
        Description =
            "8 kart toplam (Satış, Alış, Tahsilat, Ödeme, Gider, Stok Satış, Kasa Bakiye, Banka Bakiye), tahsilat detayı ve günlük satış detayı. Tarih: dd.MM.yyyy veya yyyy-MM-dd. Opsiyonel BaşlangıçSaati/BitişSaati (örn: 08:00 veya 08:00:00)."
    )]
    [SwaggerResponse(200, "Başarılı.")]
    [SwaggerResponse(400, "Geçersiz istek.")]
    public async Task<IActionResult> PreAccountingManagerScreenSummary([FromQuery] ManagerScreenSummaryRequest request)
    {
        var response = await sender.Send(request);
        // A false flag becomes a 400 whose body is the full response object, so the client reads
        // any message from the same JSON shape it gets on success.
        if (!response.Success)
            return BadRequest(response);
        // Reached only when Success is true; the same object is returned with status 200.
        return Ok(response);
    }

    /// <summary>
    /// Total and item list come back together in one response; the controller does not recompute
    /// the total from the items.
    /// </summary>
    [HttpGet]
    [SwaggerOperation(
        Summary = "Ön muhasebe: Gelirler nakit toplam + detay",
        Description =
            "BaşlangıçTarihi, BitişTarihi, isteğe bağlı BaşlangıçSaati, BitişSaati. Dönen: total (toplam tutar), items (Kasa İsmi, Hareket Tipi, İşlem Tarihi, Belge No, Açıklama, Tutar). Format: dd.MM.yyyy, HH:mm:ss. Mobil tek istekte özet + liste için uygundur."
    )]
    [SwaggerResponse(200)]
    [SwaggerResponse(400)]
    public async Task<IActionResult> IncomeCashTotal([FromQuery] IncomeCashTotalRequest request)
    {
        // Success is read after awaiting Send, so an exception thrown by the handler skips this
        // check and surfaces as a server error instead of a 400.
        var response = await sender.Send(request);
        if (!response.Success)
            return BadRequest(response);
        return Ok(response);
    }

    /// <summary>
    /// Same Success-to-status mapping as IncomeCashTotal, applied to the POS request type.
    /// </summary>
    [HttpGet]
    [SwaggerOperation(
        Summary = "Ön muhasebe: Gelir POS'lar + detay",
        Description =
            "BaşlangıçTarihi, BitişTarihi, isteğe bağlı BaşlangıçSaati, BitişSaati. Dönen: total (toplam tutar), items (İşlem Tarihi, Belge No, Açıklama, Tutar). Format: dd.MM.yyyy, HH:mm:ss. Mobil tek istekte özet + liste için uygundur."
    )]
    [SwaggerResponse(200)]
    [SwaggerResponse(400)]
    public async Task<IActionResult> IncomePos([FromQuery] IncomePosRequest request)
    {
        var response = await sender.Send(request);
        if (!response.Success)
            return BadRequest(response);
        return Ok(response);
    }

    /// <summary>
    /// Same mapping again for the EFT and transfer income request.
    /// </summary>
    [HttpGet]
    [SwaggerOperation(
        Summary = "Ön muhasebe: Gelir EFT/Havale + detay",
        Description =
            "BaşlangıçTarihi, BitişTarihi, isteğe bağlı BaşlangıçSaati, BitişSaati. Dönen: total (toplam tutar), items (İşlem Tarihi, Belge No, Açıklama, Tutar). Format: dd.MM.yyyy, HH:mm:ss. Mobil tek istekte özet + liste için uygundur."
    )]
    [SwaggerResponse(200)]
    [SwaggerResponse(400)]
    public async Task<IActionResult> IncomeEftTransfer([FromQuery] IncomeEftTransferRequest request)
    {
        var response = await sender.Send(request);
        if (!response.Success)
            return BadRequest(response);
        return Ok(response);
    }

    /// <summary>
    /// The general total combines cash, POS and EFT income inside its handler; this action does not
    /// call the three income actions above or add their results.
    /// </summary>
    [HttpGet]
    [SwaggerOperation(
        Summary = "Ön muhasebe: Gelirler genel toplam (liste + toplam)",
        Description =
            "Nakit + POS + EFT gelirleri; günlük liste ve Genel Toplam. BaşlangıçTarihi, BitişTarihi, isteğe bağlı BaşlangıçSaati, BitişSaati. Format: dd.MM.yyyy, HH:mm:ss."
    )]
    [SwaggerResponse(200)]
    [SwaggerResponse(400)]
    public async Task<IActionResult> IncomeGeneralTotal([FromQuery] IncomeGeneralTotalRequest request)
    {
        // A handler failure in any part of the combined figure shows up only through this single
        // Success flag.
        var response = await sender.Send(request);
        if (!response.Success)
            return BadRequest(response);
        return Ok(response);
    }

    /// <summary>
    /// Expense cash total; the Success-to-status mapping is identical to the income actions.
    /// </summary>
    [HttpGet]
    [SwaggerOperation(
        Summary = "Ön muhasebe: Gider nakit toplam + detay",
        Description =
            "BaşlangıçTarihi, BitişTarihi, isteğe bağlı BaşlangıçSaati, BitişSaati. Dönen: total (toplam tutar), items (Kasa İsmi, Hareket Tipi, İşlem Tarihi, Belge No, Açıklama, Tutar). Format: dd.MM.yyyy, HH:mm:ss. Mobil tek istekte özet + liste için uygundur."
    )]
    [SwaggerResponse(200)]
    [SwaggerResponse(400)]
    public async Task<IActionResult> ExpenseCashTotal([FromQuery] ExpenseCashTotalRequest request)
    {
        var response = await sender.Send(request);
        if (!response.Success)
            return BadRequest(response);
        return Ok(response);
    }

    /// <summary>
    /// Credit card expenses use the same 400-on-failure rule with the same response body.
    /// </summary>
    [HttpGet]
    [SwaggerOperation(
        Summary = "Ön muhasebe: Gider kredi kartı + detay",
        Description =
            "BaşlangıçTarihi, BitişTarihi, isteğe bağlı BaşlangıçSaati, BitişSaati. Dönen: total (toplam tutar), items (İşlem Tarihi, Belge No, Açıklama, Tutar). Format: dd.MM.yyyy, HH:mm:ss. Mobil tek istekte özet + liste için uygundur."
    )]
    [SwaggerResponse(200)]
    [SwaggerResponse(400)]
    public async Task<IActionResult> ExpenseCreditCard([FromQuery] ExpenseCreditCardRequest request)
    {
        var response = await sender.Send(request);
        if (!response.Success)
            return BadRequest(response);
        return Ok(response);
    }

    /// <summary>
    /// EFT and transfer expenses follow the same bind, send and Success-check order.
    /// </summary>
    [HttpGet]
    [SwaggerOperation(
        Summary = "Ön muhasebe: Gider EFT/Havale + detay",
        Description =
            "BaşlangıçTarihi, BitişTarihi, isteğe bağlı BaşlangıçSaati, BitişSaati. Dönen: total (toplam tutar), items (İşlem Tarihi, Belge No, Açıklama, Tutar). Format: dd.MM.yyyy, HH:mm:ss. Mobil tek istekte özet + liste için uygundur."
    )]
    [SwaggerResponse(200)]
    [SwaggerResponse(400)]
    public async Task<IActionResult> ExpenseEftTransfer([FromQuery] ExpenseEftTransferRequest request)
    {
        var response = await sender.Send(request);
        if (!response.Success)
            return BadRequest(response);
        return Ok(response);
    }

    /// <summary>
    /// Like IncomeGeneralTotal, the combined expense figure is built in its own handler rather than
    /// from the three expense actions above.
    /// </summary>
    [HttpGet]
    [SwaggerOperation(
        Summary = "Ön muhasebe: Giderler genel toplam (liste + toplam)",
        Description =
            "Nakit + kredi kartı + EFT giderleri; günlük liste ve Genel Toplam. BaşlangıçTarihi, BitişTarihi, isteğe bağlı BaşlangıçSaati, BitişSaati. Format: dd.MM.yyyy, HH:mm:ss."
    )]
    [SwaggerResponse(200)]
    [SwaggerResponse(400)]
    public async Task<IActionResult> ExpenseGeneralTotal([FromQuery] ExpenseGeneralTotalRequest request)
    {
        var response = await sender.Send(request);
        if (!response.Success)
            return BadRequest(response);
        return Ok(response);
    }

    /// <summary>
    /// The four balance figures come from one handler call; the controller performs no subtraction
    /// of expenses from income itself.
    /// </summary>
    [HttpGet]
    [SwaggerOperation(
        Summary = "Ön muhasebe: Gelir-Gider bakiye özeti",
        Description =
            "Tarih aralığında TOTAL BAKİYE, NAKİT BAKİYESİ, KART BAKİYESİ, EFT HAVALE BAKİYESİ. BaşlangıçTarihi, BitişTarihi, isteğe bağlı BaşlangıçSaati, BitişSaati. Format: dd.MM.yyyy, HH:mm:ss."
    )]
    [SwaggerResponse(200)]
    [SwaggerResponse(400)]
    public async Task<IActionResult> IncomeExpenseBalance([FromQuery] IncomeExpenseBalanceRequest request)
    {
        var response = await sender.Send(request);
        if (!response.Success)
            return BadRequest(response);
        return Ok(response);
    }

    /// <summary>
    /// Builds a parameterless request like BankAccountDirectory but, unlike it, maps a false
    /// Success to 400, even though only 200 is listed for Swagger.
    /// </summary>
    [HttpGet]
    [SwaggerOperation(Summary = "Ön muhasebe testi", Description = "Ön muhasebe modülü için test verisi döner.")]
    [SwaggerResponse(200, "Başarılı.")]
    public async Task<IActionResult> Test()
    {
        var response = await sender.Send(new PreAccountingTestRequest());
        if (!response.Success)
            return BadRequest(response);
        return Ok(response);
    }
}
