/*
 * Exposes the invoicing operations as HTTP endpoints that do no work of their own. Each action
 * binds its request object, passes it to the injected MediatR ISender, awaits the handler's
 * Response<T> and returns it as a JSON body. GET actions bind from the query string and serve the
 * reads: lists, details, lines, reports, counters, types and new numbers. POST actions bind from
 * the body and drive calculations, saving, counter updates, locking and bulk processing. The only
 * shared state is the sender, and this class enforces no order between actions.
 */
using ZensaRo.Application.Features.Invoice.BatchUpdateItemPriceCalculation;
using ZensaRo.Application.Features.Invoice.BatchUpdateProcess;
using ZensaRo.Application.Features.Invoice.BulkDeliveryInvoicingList;
using ZensaRo.Application.Features.Invoice.BulkDeliveryInvoicingProcess;
using ZensaRo.Application.Features.Invoice.CustomerAgingInvoiceLockTransaction;
using ZensaRo.Application.Features.Invoice.DocumentNoCounterUpdate;
using ZensaRo.Application.Features.Invoice.GetAllDocumentReport;
using ZensaRo.Application.Features.Invoice.GetDocumentNoCounter;
using ZensaRo.Application.Features.Invoice.GetInvoiceInformation;
using ZensaRo.Application.Features.Invoice.GetInvoiceIssued;
using ZensaRo.Application.Features.Invoice.GetInvoiceLineWithInvoiceID;
using ZensaRo.Application.Features.Invoice.GetInvoiceList;
using ZensaRo.Application.Features.Invoice.GetInvoiceTransactionTypes;
using ZensaRo.Application.Features.Invoice.GetInvoiceTypes;
using ZensaRo.Application.Features.Invoice.GetNewInvoiceNumber;
using ZensaRo.Application.Features.Invoice.InstallmentInvoiceCancelGetPen;
using ZensaRo.Application.Features.Invoice.InvoiceRegistrationProcessing;
using ZensaRo.Application.Features.Invoice.ItemPriceCalculation;
using ZensaRo.Application.Models;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using MediatR;
using Swashbuckle.AspNetCore.Annotations;

namespace ZensaRo.Api.Controllers;
/// <summary>
/// With [ApiController], a request whose model binding or validation fails gets an automatic 400
/// problem response before the action body runs. It also lets complex parameters without a source
/// attribute bind from the request body.
/// </summary>
[ApiController]
[Authorize(Roles = "Fatura")]
[Route("api/[controller]/[action]")]
[Produces("application/json")]
[SwaggerTag("Fatura modülü ile ilgili işlemleri içerir.")]
public class InvoiceController : BaseController
{
    /// <summary>
    /// Holds the sender given to the constructor; every action forwards its request through it and
    /// the controller keeps no other state.
    /// </summary>
    private readonly ISender _sender;

    /// <summary>
    /// The ISender comes from dependency injection each time ASP.NET Core creates the controller,
    /// which by default happens per request.
    /// </summary>
    public InvoiceController(ISender sender)
    {
        _sender = sender;
    }

    [HttpGet]
    [SwaggerOperation(Summary = "Taksitli Fatura Iptal Kalem Bilgilerini Getir", Description = "Taksitli Fatura Iptal Kalem Kayıtlarını Getirir.")]
    [SwaggerResponse(200, "Fatura ID Filtresine göre Taksitli Fatura Iptal Kalem Kayıtları Getirildi.")]
    [SwaggerResponse(400, "Geçersiz istek.")]
    public async Task<IActionResult> GetInstallmentInvoiceCancelLines([FromQuery] GetInstallmentInvoiceCancelLinesRequest getInstallmentInvoiceCancelLinesRequest)
    {
        // Query-string values bind onto the request's properties. The handler's Response is passed
        // to Ok unchanged, so the status is 200 whenever Send completes. Any failure reported
        // inside the Response reaches the client only through the body.
        Response<GetInstallmentInvoiceCancelLinesResponse> getInstallmentInvoiceCancelLines = await _sender.Send(getInstallmentInvoiceCancelLinesRequest);
        return Ok(getInstallmentInvoiceCancelLines);
    }

    [HttpGet]
    [SwaggerOperation(Summary = "Yeni Fatura No Bilgilerini Getir", Description = "Yeni Fatura No Kayıtlarını Getirir.")]
    [SwaggerResponse(200, "TIP Filtresine göre Yeni Fatura No Kayıtları Getirildi.")]
    [SwaggerResponse(400, "Geçersiz istek.")]
    public async Task<IActionResult> GetNewInvoiceNumber([FromQuery] GetNewInvoiceNumberRequest getNewInvoiceNumberReques)
    {
        // Same pattern as above: the parameter getNewInvoiceNumberReques is filled from the query
        // string and forwarded as is.
        Response<GetNewInvoiceNumberResponse> getNewInvoiceNumber = await _sender.Send(getNewInvoiceNumberReques);
        return Ok(getNewInvoiceNumber);
    }


    /// <summary>
    /// This parameter has no source attribute, so [ApiController] infers that it binds from the
    /// JSON body, the same as the explicit [FromBody] POSTs further down.
    /// </summary>
    [HttpPost]
    [SwaggerOperation(Summary = "Cari Yaslandirma Fatura Kilitle Islemi", Description = "Cari Yaslandirma Fatura Kilitle Islemi için gerekli bilgileri giriniz.")]
    [SwaggerResponse(200, "Cari Yaslandirma Fatura Kilitle Islemi Bilgileri Getirildi.")]
    [SwaggerResponse(400, "Geçersiz istek.")]
    public async Task<IActionResult> CustomerAgingInvoiceLockTransaction(CustomerAgingInvoiceLockTransactionRequest customerAgingInvoiceLockTransactionRequest)
    {
        Response<CustomerAgingInvoiceLockTransactionResponse> customerAgingInvoiceLockTransaction = await _sender.Send(customerAgingInvoiceLockTransactionRequest);
        return Ok(customerAgingInvoiceLockTransaction);
    }

    /// <summary>
    /// Also body-bound by inference. The request goes to the sender as one message and only its
    /// Response comes back.
    /// </summary>
    [HttpPost]
    [SwaggerOperation(Summary = "Fatura ya Faturasi Kesilmis Islemini yapar", Description = "Fatura ya Faturasi Kesilmis Islemi için gerekli bilgileri giriniz.")]
    [SwaggerResponse(200, "Fatura ya Faturasi Kesilmis Islemi Yapıldı.")]
    [SwaggerResponse(400, "Geçersiz istek.")]
    public async Task<IActionResult> InvoiceIssued(InvoiceIssuedRequest invoiceIssuedRequest)
    {
        Response<InvoiceIssuedResponse> invoiceIssued = await _sender.Send(invoiceIssuedRequest);
        return Ok(invoiceIssued);
    }

    [HttpGet]
    [SwaggerOperation(Summary = "Sayaclar dan Belge No Getir", Description = "Tip filtresine göre Sayaclar dan Belge No Kayıtlarını Getirir.")]
    [SwaggerResponse(200, "TIP Filtresine göre Sayaclar dan Belge No  Getirildi.")]
    [SwaggerResponse(400, "Geçersiz istek.")]
    public async Task<IActionResult> GetDocumentNoCounter([FromQuery] GetDocumentNoCounterRequest getDocumentNoCounterRequest)
    {
        // Only reads the counter. The later DocumentNoCounterUpdate call is a separate request,
        // and this class holds nothing between the two, so any consistency between the value read
        // and the value written rests with the handlers.
        Response<GetDocumentNoCounterResponse> getDocumentNoCounter = await _sender.Send(getDocumentNoCounterRequest);
        return Ok(getDocumentNoCounter);
    }

    [HttpPost]
    [SwaggerOperation(Summary = "Sayaclar dan Belge No Guncelleme İşlemini yapar", Description = "Tip filtresine göre Sayaclar dan Belge No Guncelleme İşlemini yapar")]
    [SwaggerResponse(200, "Sayaclar dan Belge No Guncelleme İşlemini Yapıldı.")]
    [SwaggerResponse(400, "Geçersiz istek.")]
    public async Task<IActionResult> DocumentNoCounterUpdate(DocumentNoCounterUpdateRequest documentNoCounterUpdateRequest)
    {
        // Writes the counter from the body-bound request. Two clients updating at once reach the
        // sender as two independent messages.
        Response<DocumentNoCounterUpdateResponse> documentNoCounterUpdate = await _sender.Send(documentNoCounterUpdateRequest);
        return Ok(documentNoCounterUpdate);
    }

    [HttpGet]
    [SwaggerOperation(Summary = "Fatura Islem Tiplerini Getirir", Description = "Fatura Islem Tiplerini Getirir")]
    [SwaggerResponse(200, "Fatura Islem Tipleri Getirildi.")]
    [SwaggerResponse(400, "Geçersiz istek.")]
    public async Task<IActionResult> GetInvoiceTransactionTypes()
    {
        // Takes no input. A new, empty GetInvoiceTransactionTypesRequest is sent on every call, so
        // the result can only vary with what the handler reads.
        Response<GetInvoiceTransactionTypesResponse> getInvoiceTransactionTypes = await _sender.Send(new GetInvoiceTransactionTypesRequest());
        return Ok(getInvoiceTransactionTypes);
    }

    [HttpGet]
    [SwaggerOperation(Summary = "Fatura Türlerini Getirir", Description = "Fatura Islem Tiplerinine Göre Fatura Türlerini Getirir")]
    [SwaggerResponse(200, "Fatura Islem Tiplerinine Göre Fatura Türlerini Getirildi.")]
    [SwaggerResponse(400, "Geçersiz istek.")]
    public async Task<IActionResult> GetInvoiceTypes([FromQuery] GetInvoiceTypesRequest getInvoiceTypesRequest)
    {
        // Unlike the transaction-type action above, this one binds a filter from the query string
        // before sending.
        Response<GetInvoiceTypesResponse> getInvoiceTypes = await _sender.Send(getInvoiceTypesRequest);
        return Ok(getInvoiceTypes);
    }

    [HttpPost]
    [SwaggerOperation(Summary = "Fatura kalemlerine göre hesaplama işlemini yapar", Description = "Fatura kalemlerine göre hesaplama işlemini yapar")]
    [SwaggerResponse(200, "Fatura kalemlerine göre hesaplama işlemi yapıldı.")]
    [SwaggerResponse(400, "Geçersiz istek.")]
    public async Task<IActionResult> ItemPriceCalculation([FromBody] ItemPriceCalculationRequest itemPriceCalculationRequest)
    {
        // The calculation is exposed apart from InvoiceRegistrationProcessing. This class does not
        // chain the two, so a client gets calculated figures here and saves through the separate
        // save action.
        Response<ItemPriceCalculationResponse> itemPriceCalculation = await _sender.Send(itemPriceCalculationRequest);
        return Ok(itemPriceCalculation);
    }

    [HttpPost]
    [SwaggerOperation(Summary = "Fatura Kayıt İşlemini Yapar", Description = "Fatura Kayıt İşlemini Yapar")]
    [SwaggerResponse(200, "Fatura Kayıt İşlemini Yapıldı.")]
    [SwaggerResponse(400, "Geçersiz istek.")]
    public async Task<IActionResult> InvoiceRegistrationProcessing([FromBody] InvoiceRegistrationProcessingRequest invoiceRegistrationProcessingRequest)
    {
        // The whole invoice arrives in one JSON body and is sent as a single request, so one
        // Response covers the entire save.
        Response<InvoiceRegistrationProcessingResponse> invoiceRegistrationProcessing = await _sender.Send(invoiceRegistrationProcessingRequest);
        return Ok(invoiceRegistrationProcessing);
    }

    [HttpGet]
    [SwaggerOperation(Summary = "Fatura Bilgilerini Getirir", Description = "InvoiceID filtresine göre Fatura Bilgilerini Getirir.")]
    [SwaggerResponse(200, "InvoiceID filtresine göre Fatura Bilgilerini Getirildi.")]
    [SwaggerResponse(400, "Geçersiz istek.")]
    public async Task<IActionResult> GetInvoiceInformation([FromQuery] GetInvoiceInformationRequest getInvoiceInformationRequest)
    {
        // Reads one invoice by the filter bound from the query string. An unknown ID still returns
        // 200 here, with whatever Response the handler builds.
        Response<GetInvoiceInformationResponse> getInvoiceInformation = await _sender.Send(getInvoiceInformationRequest);
        return Ok(getInvoiceInformation);
    }

    [HttpGet]
    [SwaggerOperation(Summary = "Fatura Listesi", Description = "Filtrelere Göre Fatura Listesi Getirir")]
    [SwaggerResponse(200, "Gönderilen Filtrelere Göre Fatura Listesi Getirildi.")]
    [SwaggerResponse(400, "Geçersiz istek.")]
    public async Task<IActionResult> GetInvoiceList([FromQuery] GetInvoiceListRequest getInvoiceListRequest)
    {
        // List filters come from the query string, so each filter is a separate query parameter
        // named after a request property.
        Response<GetInvoiceListResponse> getInvoiceList = await _sender.Send(getInvoiceListRequest);
        return Ok(getInvoiceList);
    }

    [HttpGet]
    [SwaggerOperation(Summary = "Fatura Kalem Bilgilerini Getirir", Description = "InvoiceID filtresine göre Fatura Kalem Bilgilerini Getirir.")]
    [SwaggerResponse(200, "InvoiceID filtresine göre Fatura Kalem Bilgilerini Getirildi.")]
    [SwaggerResponse(400, "Geçersiz istek.")]
    public async Task<IActionResult> GetInvoiceLineWithInvoiceID([FromQuery] GetInvoiceLineWithInvoiceIDRequest getInvoiceLineWith)
    {
        // Lines are fetched apart from the invoice header, so a client showing a full invoice
        // calls both this action and GetInvoiceInformation.
        Response<GetInvoiceLineWithInvoiceIDResponse> getInvoiceLine = await _sender.Send(getInvoiceLineWith);
        return Ok(getInvoiceLine);
    }

    [HttpGet]
    [SwaggerOperation(Summary = "Tüm Belge Raporunu Getirir", Description = "Tüm Belge Raporunu Getirir")]
    [SwaggerResponse(200, "Gönderilen Filtrelere Göre Tüm Belge Raporunu Getirildi.")]
    [SwaggerResponse(400, "Geçersiz istek.")]
    public async Task<IActionResult> GetAllDocumentReport([FromQuery] GetAllDocumentReportRequest getAllDocumentReportRequest)
    {
        // Report filters bind from the query string in the same way as the list actions.
        Response<GetAllDocumentReportResponse> getAllDocument = await _sender.Send(getAllDocumentReportRequest);
        return Ok(getAllDocument);
    }
    [HttpGet]
    [SwaggerOperation(Summary = "Toplu Irsaliyeden Fatulaştırma Listesi", Description = "Filtrelere Göre Toplu Irsaliyeden Fatulaştırma Listesi Getirir")]
    [SwaggerResponse(200, "Gönderilen Filtrelere Göre Toplu Irsaliyeden Fatulaştırma Listesi Getirildi.")]
    [SwaggerResponse(400, "Geçersiz istek.")]
    public async Task<IActionResult> GetBulkDeliveryInvoicingList([FromQuery] GetBulkDeliveryInvoicingListRequest getBulkDeliveryInvoicingListRequest)
    {
        // Returns the candidate list for bulk invoicing; what the client then posts to
        // bulkDeliveryInvoicingProcess is its own choice, since this class does not link the two
        // calls.
        Response<GetBulkDeliveryInvoicingListResponse> getBulkDeliveryInvoicingList = await _sender.Send(getBulkDeliveryInvoicingListRequest);
        return Ok(getBulkDeliveryInvoicingList);
    }
    [HttpPost]
    [SwaggerOperation(Summary = "Toplu İrsaliyeleştirme Kayıt İşlemini Yapar", Description = "Toplu İrsaliyeleştirme Kayıt İşlemini Yapar")]
    [SwaggerResponse(200, "Toplu İrsaliyeleştirme Kayıt İşlemini Yapıldı.")]
    [SwaggerResponse(400, "Geçersiz istek.")]
    public async Task<IActionResult> bulkDeliveryInvoicingProcess([FromBody] BulkDeliveryInvoicingProcessRequest bulkDeliveryInvoicingProcessRequest)
    {
        // The method name starts in lower case and the [action] token keeps it as written, giving
        // api/Invoice/bulkDeliveryInvoicingProcess. Route matching ignores case by default, so
        // callers can use either casing.
        Response<BulkDeliveryInvoicingProcessResponse> bulkDeliveryInvoicingProcessResponse = await _sender.Send(bulkDeliveryInvoicingProcessRequest);
        return Ok(bulkDeliveryInvoicingProcessResponse);
    }
    [HttpPost]
    [SwaggerOperation(Summary = "Fatura Toplu Hesaplama Güncelleme İşlemini Yapar", Description = "Fatura Toplu Hesaplama Güncelleme İşlemini Yapar")]
    [SwaggerResponse(200, "Fatura Toplu Hesaplama Güncelleme İşlemi Yapıldı.")]
    [SwaggerResponse(400, "Geçersiz istek.")]
    public async Task<IActionResult> BatchUpdateProcess([FromBody] BatchUpdateProcessRequest batchUpdateProcessRequest)
    {
        // The whole batch goes to the handler as one request and one Response comes back for it.
        // The local variable shares the method's name, which does not affect routing.
        Response<BatchUpdateProcessResponse> BatchUpdateProcess = await _sender.Send(batchUpdateProcessRequest);
        return Ok(BatchUpdateProcess);
    }

    [HttpPost]
    [SwaggerOperation(Summary = "Fatura kalemlerine göre ve toplu işlemlere göre hesaplama işlemini yapar", Description = "Fatura kalemlerine ve toplu işlemlere göre hesaplama işlemini yapar")]
    [SwaggerResponse(200, "Fatura kalemlerine ve toplu işlemlere göre hesaplama işlemi yapıldı.")]
    [SwaggerResponse(400, "Geçersiz istek.")]
    public async Task<IActionResult> BatchUpdateItemPriceCalculation([FromBody] BatchUpdateItemPriceCalculationRequest batchUpdateItemPriceCalculationRequest)
    {
        // Batch counterpart of ItemPriceCalculation. Both actions send independent request types,
        // and this class passes nothing between them.
        Response<BatchUpdateItemPriceCalculationResponse> batchUpdateItemPriceCalculation = await _sender.Send(batchUpdateItemPriceCalculationRequest);
        return Ok(batchUpdateItemPriceCalculation);
    }
}
