/*
 * Exposes the stock module over HTTP by handing each incoming request object to MediatR and
 * returning the handler's reply as JSON. GET actions bind their request object from the query
 * string. POST, PUT and DELETE actions bind theirs from the JSON body. Every action sends that
 * object through the shared ISender held in _sender and wraps the resulting Response<T> in a 200 OK
 * result. No action reads, checks or changes the request or the response, so validation, data
 * access and error reporting all belong to the handler MediatR resolves for each request type. The
 * controller holds no state between calls apart from the injected sender and imposes no order of
 * calls; any sequence a workflow needs, such as counting stock before entering count differences,
 * is left to the handlers.
 */
using System.Threading.Tasks;
using MediatR;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Swashbuckle.AspNetCore.Annotations;
using ZensaRo.Application.Models;
using ZensaRo.Application.Features.Customer.DeleteCustomerCompanyEmployees;
using ZensaRo.Application.Features.Customer.GetCustomerWithCustomerID;
using ZensaRo.Application.Features.Stock.CreateStock;
using ZensaRo.Application.Features.Stock.CreateStockBarcode;
using ZensaRo.Application.Features.Stock.CreateStockCode;
using ZensaRo.Application.Features.Stock.CreateStockTaking;
using ZensaRo.Application.Features.Stock.CreateUnitofMeasurement;
using ZensaRo.Application.Features.Stock.CreateWarehouses;
using ZensaRo.Application.Features.Stock.DeleteServiceRecord;
using ZensaRo.Application.Features.Stock.DeleteStock;
using ZensaRo.Application.Features.Stock.DeleteStockCensus;
using ZensaRo.Application.Features.Stock.DeleteStockPrice;
using ZensaRo.Application.Features.Stock.DeleteStockSuppliers;
using ZensaRo.Application.Features.Stock.EnterTheCountDifferenceIntoTheStockTransaction;
using ZensaRo.Application.Features.Stock.GetByBalanceToStock;
using ZensaRo.Application.Features.Stock.GetByNextStock;
using ZensaRo.Application.Features.Stock.GetByPreviousStock;
using ZensaRo.Application.Features.Stock.GetByStoklarWithBarcodeFromStokUnit;
using ZensaRo.Application.Features.Stock.GetExemptionCode;
using ZensaRo.Application.Features.Stock.GetMovingWarehouseReport;
using ZensaRo.Application.Features.Stock.GetRepository;
using ZensaRo.Application.Features.Stock.GetServiceCardList;
using ZensaRo.Application.Features.Stock.GetStock;
using ZensaRo.Application.Features.Stock.GetStockCensus;
using ZensaRo.Application.Features.Stock.GetStockInventoryReport;
using ZensaRo.Application.Features.Stock.GetStockPriceList;
using ZensaRo.Application.Features.Stock.GetStockPrices;
using ZensaRo.Application.Features.Stock.GetStockSuppliers;
using ZensaRo.Application.Features.Stock.GetStockUnitDenominator;
using ZensaRo.Application.Features.Stock.GetStockUnitTable;
using ZensaRo.Application.Features.Stock.GetStockWithBarcode;
using ZensaRo.Application.Features.Stock.GetStockWithStockCode;
using ZensaRo.Application.Features.Stock.GetUncountedStocks;
using ZensaRo.Application.Features.Stock.GetUnitsOfMeasurement;
using ZensaRo.Application.Features.Stock.GetUnitsOfMeasurementTable;
using ZensaRo.Application.Features.Stock.GetWarehouseEntryExitReport;
using ZensaRo.Application.Features.Stock.GetWarehousesTable;
using ZensaRo.Application.Features.Stock.ProcessedStockCensusCancellation;
using ZensaRo.Application.Features.Stock.ResetUncountedStocks;
using ZensaRo.Application.Features.Stock.ServiceRecord;
using ZensaRo.Application.Features.Stock.StockCensusCancellation;
using ZensaRo.Application.Features.Stock.StockLabelsPrinting;
using ZensaRo.Application.Features.Stock.StockListProcess;
using ZensaRo.Application.Features.Stock.StockTransactionReport;
using ZensaRo.Application.Features.Stock.StockTransactionSave;
using ZensaRo.Application.Features.Stock.UpdateStockPrices;
using ZensaRo.Application.Features.Stock.WarehouseBalancingProcess;
using ZensaRo.Application.Features.Stock.WarehouseMovementReport;
using ZensaRo.Application.Features.Stock.WarehouseTransferProcessing;
using ZensaRo.Application.Features.Stock.WarehouseTransferReport;

namespace ZensaRo.Api.Controllers
{


    /// <summary>
    /// [ApiController] makes three things happen before any action body runs. It infers [FromBody]
    /// for complex parameters that carry no source attribute, and it answers with an automatic 400
    /// when model binding or validation fails. The role check runs earlier still: callers without
    /// the Stok role get 401 or 403 and never reach MediatR. The route template places each action
    /// at api/Stock/{method name}, so renaming a method changes its public URL even when the
    /// request type stays the same.
    /// </summary>
    [ApiController]
    [Authorize(Roles = "Stok")]


    [Route("api/[controller]/[action]")]
    [Produces("application/json")]


    [SwaggerTag("Stok modülü ile ilgili işlemleri içerir.")]

    /// <summary>
    /// Stok modülü
    /// </summary>

    public class StockController : ZensaRo.Api.Controllers.BaseController
    {
        /// <summary>
        /// MediatR sender shared by every action, assigned once in the constructor and never
        /// reassigned. Send resolves the handler from the type of the request object it is given,
        /// so the parameter type of each action alone decides which handler runs.
        /// </summary>
        ISender _sender;
        /// <summary>
        /// Created by the ASP.NET Core dependency injection container for each request. The
        /// container supplies the ISender registered by MediatR, and no other setup happens here.
        /// </summary>
        public StockController(ISender sender)
        {
            // Kept in a field so every action on this instance uses the same sender for the
            // lifetime of the request.
            _sender = sender;
        }

        /// <summary>
        /// Bu metodun amacı[stok ölçü birimlerini getirme]
        /// </summary>
        [HttpGet]
        [SwaggerOperation(Summary = "Stok Olcu Birimleri Bilgilerini Getir", Description = "Stok Olcu Birimleri Kayıtlarını Getirir.")]
        [SwaggerResponse(200, "Stok Olcu Birimleri Kayıtları Getirildi.")]
        [SwaggerResponse(400, "Geçersiz istek.")]

        public async Task<IActionResult> GetUnitsOfMeasurement()
        {
            // Takes no input from the caller: a new, empty GetUnitsOfMeasurementRequest is built
            // on each call, so the handler always receives an identical request.
            Response<GetUnitsOfMeasurementResponse> response = await _sender.Send(new GetUnitsOfMeasurementRequest());
            // Ok returns status 200 for every Response the handler produces, and success or
            // failure is reported only inside that body. An exception thrown by the handler
            // propagates out of this method instead of being turned into a response here.
            return Ok(response);
        }




        /// <summary>
        /// Query-string values are bound by property name onto GetWarehousesRequest. Unknown
        /// parameters are ignored, and missing ones keep the defaults of the request type.
        /// </summary>
        [HttpGet]
        [SwaggerOperation(Summary = "Depo Bilgilerini Getirir", Description = "Depo Bilgilerini  Getirir")]
        [SwaggerResponse(200, "Depo Bilgileri Getirildi.")]
        [SwaggerResponse(400, "Geçersiz istek.")]
        public async Task<IActionResult> GetWarehouses([FromQuery] GetWarehousesRequest getWarehousesRequest)
        {
            // The bound request is forwarded unchanged, so the handler decides what an empty query
            // means.
            Response<GetWarehousesResponse> response = await _sender.Send(getWarehousesRequest);
            return Ok(response);
        }

        /// <summary>
        /// Bu metod ile stok Kodu oluştur
        /// </summary>
        [HttpPost]
        [SwaggerOperation(Summary = "Yeni Stok Kodu oluştur", Description = "Yeni bir Stok Kodu oluşturmak için gerekli bilgileri giriniz.")]
        [SwaggerResponse(200, "Stok Kodu başarıyla oluşturuldu.")]
        [SwaggerResponse(400, "Geçersiz istek.")]
        public async Task<IActionResult> CreateStockCode(CreateStockCodeRequest createStockCodeRequest)
        {
            // No source attribute is given, so [ApiController] binds CreateStockCodeRequest from
            // the JSON body. A malformed or invalid body is answered with 400 before this line
            // runs.
            Response<CreateStockCodeResponse> response = await _sender.Send(createStockCodeRequest);
            return Ok(response);
        }

        /// <summary>
        /// Bu metod ile stok kartı oluştur
        /// </summary>
        [HttpPost]
        [Consumes("application/json")]
        [SwaggerOperation(Summary = "Yeni Stok Kartı oluştur", Description = "Yeni bir Stok Kartı oluşturmak için gerekli bilgileri giriniz.")]
        [SwaggerResponse(200, "Stok Kartı başarıyla oluşturuldu.")]
        [SwaggerResponse(400, "Geçersiz istek.")]
        public async Task<IActionResult> CreateStock(CreateStockRequest createStockRequest)
        {
            // Unlike most POST actions here, [Consumes("application/json")] limits this one to
            // JSON bodies. A request with any other Content-Type is refused with 415 before
            // binding, and a JSON body becomes CreateStockRequest.
            Response<CreateStockResponse> response = await _sender.Send(createStockRequest);
            return Ok(response);
        }

        /// <summary>
        /// Bu metod ile stok barkodu oluştur
        /// </summary>
        [HttpPost]
        [SwaggerOperation(Summary = "Yeni Stok Barkodu oluştur", Description = "Yeni bir Stok Barkodu oluşturmak için gerekli bilgileri giriniz.")]
        [SwaggerResponse(200, "Stok Barkodu başarıyla oluşturuldu.")]
        [SwaggerResponse(400, "Geçersiz istek.")]
        public async Task<IActionResult> CreateStockBarcode(CreateStockBarcodeRequest createStockBarcodeRequest)
        {
            // The barcode request comes from the JSON body and goes straight to its handler. Any
            // check that the barcode or its stock exists happens there, not in this action.
            Response<CreateStockBarcodeResponse> response = await _sender.Send(createStockBarcodeRequest);
            return Ok(response);
        }

        /// <summary>
        /// Bu metod ile Gönderilen StokID den Büyük bir sonraki Stok Bilgilerini Getirir.
        /// </summary>
        [HttpGet]
        [SwaggerOperation(Summary = "Bir Sonraki Stok Bilgilerini Getirir", Description = "Gönderilen StokID den Büyük bir sonraki Stok Bilgilerini  Getirir")]
        [SwaggerResponse(200, "Gönderilen StokID den Büyük bir sonraki Stok  Bilgileri Getirildi.")]
        [SwaggerResponse(400, "Geçersiz istek.")]
        public async Task<IActionResult> GetByNextStock([FromQuery] GetByNextStockRequest getByNextStockRequest)
        {
            // Paired with GetByPreviousStock for record-by-record navigation. Both take the
            // current stock ID from the query string and leave the search, and the case where no
            // further record exists, to their handlers.
            Response<GetByNextStockResponse> response = await _sender.Send(getByNextStockRequest);
            return Ok(response);
        }

        /// <summary>
        /// Mirrors GetByNextStock for the opposite direction. It follows the same binding and
        /// response pattern but sends a different request type, so it reaches a separate handler.
        /// </summary>
        [HttpGet]
        [SwaggerOperation(Summary = "Bir Önceki Stok Bilgilerini Getirir", Description = "Gönderilen StokID den küçük bir önceki Stok Bilgilerini  Getirir")]
        [SwaggerResponse(200, "Gönderilen StokID den Küçük bir önceki Stok  Bilgileri Getirildi.")]
        [SwaggerResponse(400, "Geçersiz istek.")]
        public async Task<IActionResult> GetByPreviousStock([FromQuery] GetByPreviousStockRequest getByPreviousStockRequest)
        {
            // The query string binds onto GetByPreviousStockRequest. An absent ID leaves the
            // property at its default, and that default reaches the handler unchanged.
            Response<GetByPreviousStockResponse> response = await _sender.Send(getByPreviousStockRequest);
            return Ok(response);
        }

        /// <summary>
        /// Bu metod ile Gönderilen StokID ye Göre Stok Bilgilerini  Getirir.
        /// </summary>
        [HttpGet]
        [SwaggerOperation(Summary = "Stok Bilgilerini Getirir", Description = "Gönderilen StokID ye Göre Stok Bilgilerini  Getirir")]
        [SwaggerResponse(200, "Gönderilen StokID ye Göre Stok Bilgileri Getirildi.")]
        [SwaggerResponse(400, "Geçersiz istek.")]
        public async Task<IActionResult> GetStock([FromQuery] GetStockRequest getStockRequest)
        {
            // Looks up a single card by ID from the query. GetStockWithStockCode,
            // GetStockWithBarcode and GetStockWithBarcodeFromStokUnit offer the same kind of
            // lookup by other keys, each through its own request type and handler.
            Response<GetStockResponse> response = await _sender.Send(getStockRequest);
            return Ok(response);
        }

        /// <summary>
        /// Balance lookup for one stock, bound from the query string. This action only forwards the
        /// request, so any summing of movements into a balance is done by the handler.
        /// </summary>
        [HttpGet]
        [SwaggerOperation(Summary = "Stok Bakiye Bilgilerini Getirir", Description = "Gönderilen StokID ye Göre Stok Bakiye Bilgilerini  Getirir")]
        [SwaggerResponse(200, "Gönderilen StokID ye Göre Stok Bakiye Bilgileri Getirildi.")]
        [SwaggerResponse(400, "Geçersiz istek.")]
        public async Task<IActionResult> GetByBalanceToStock([FromQuery] GetByBalanceToStockRequest getByBalanceToStockRequest)
        {
            Response<GetByBalanceToStockResponse> response = await _sender.Send(getByBalanceToStockRequest);
            return Ok(response);
        }

        /// <summary>
        /// Bu metod ile Gönderilen StokID ye Göre Stok Tedarikçi Bilgilerini  Getirir.
        /// </summary>
        [HttpGet]
        [SwaggerOperation(Summary = "Stok Tedarikçi Bilgilerini Getirir", Description = "Gönderilen StokID ye Göre Stok Tedarikçi Bilgilerini  Getirir")]
        [SwaggerResponse(200, "Gönderilen StokID ye Göre Stok Tedarikçi Bilgileri Getirildi.")]
        [SwaggerResponse(400, "Geçersiz istek.")]
        public async Task<IActionResult> GetStockSuppliers([FromQuery] GetStockSuppliersRequest getStockSuppliersRequest)
        {
            // Reads the supplier rows of a stock. DeleteStockSuppliers removes a supplier row
            // through a separate DELETE request that carries its own ID in the body.
            Response<GetStockSuppliersResponse> response = await _sender.Send(getStockSuppliersRequest);
            return Ok(response);
        }

        /// <summary>
        /// Bu metod ile Gönderilen StokID ye Göre Stok Fiyat Bilgilerini  Getirir.
        /// </summary>
        [HttpGet]
        [SwaggerOperation(Summary = "Stok Fiyat Bilgilerini Getirir", Description = "Gönderilen StokID ye Göre Stok Fiyat Bilgilerini  Getirir")]
        [SwaggerResponse(200, "Gönderilen StokID ye Göre Stok Fiyat Bilgileri Getirildi.")]
        [SwaggerResponse(400, "Geçersiz istek.")]
        public async Task<IActionResult> GetStockPrices([FromQuery] GetStockPricesRequest getStockPricesRequest)
        {
            // Reads the price rows of one stock. The matching writes are DeleteStockPrice, a
            // DELETE with a body, and UpdateStockPrices, a PUT with a body, each handled
            // separately.
            Response<GetStockPricesResponse> response = await _sender.Send(getStockPricesRequest);
            return Ok(response);
        }

        /// <summary>
        /// Bu metod ile Gönderilen DepoKod a Göre Stok Depo Bilgilerini  Getirir.
        /// </summary>
        [HttpGet]
        [SwaggerOperation(Summary = "Stok Depo Bilgilerini Getirir", Description = "Gönderilen DepoKod a Göre Stok Depo Bilgilerini  Getirir")]
        [SwaggerResponse(200, "Gönderilen DepoKod a Göre Stok Depo Bilgileri Getirildi.")]
        [SwaggerResponse(400, "Geçersiz istek.")]
        public async Task<IActionResult> GetWarehousesTable([FromQuery] GetWarehousesTableRequest getWarehousesTableRequest)
        {
            // Warehouse data keyed by the warehouse code sent in the query. This is kept apart
            // from GetWarehouses because it binds a different request type and therefore reaches a
            // different handler.
            Response<GetWarehousesTableResponse> response = await _sender.Send(getWarehousesTableRequest);
            return Ok(response);
        }

        /// <summary>
        /// Bu metod ile Gönderilen BirimKod a Göre Stok Birim Bilgilerini  Getirir.
        /// </summary>
        [HttpGet]
        [SwaggerOperation(Summary = "Stok Birim Bilgilerini Getirir", Description = "Gönderilen BirimKod a Göre Stok Birim Bilgilerini  Getirir")]
        [SwaggerResponse(200, "Gönderilen BirimKod a Göre Stok Birim Bilgileri Getirildi.")]
        [SwaggerResponse(400, "Geçersiz istek.")]
        public async Task<IActionResult> GetStockUnitTable([FromQuery] GetStockUnitTableRequest getStockUnitTableRequest)
        {
            // Unit rows for a stock, filtered by the unit code in the query string. The query
            // parameter names must match the properties of GetStockUnitTableRequest, or they are
            // silently ignored.
            Response<GetStockUnitTableResponse> response = await _sender.Send(getStockUnitTableRequest);
            return Ok(response);
        }

        /// <summary>
        /// Bu metod ile Gönderilen BirimKod a Göre Olcu Birim Bilgilerini  Getirir.
        /// </summary>
        [HttpGet]
        [SwaggerOperation(Summary = "Olcu Birim Bilgilerini Getirir", Description = "Gönderilen BirimKod a Göre Olcu Birim Bilgilerini  Getirir")]
        [SwaggerResponse(200, "Gönderilen BirimKod a Göre Olcu Birim Bilgileri Getirildi.")]
        [SwaggerResponse(400, "Geçersiz istek.")]
        public async Task<IActionResult> GetUnitsOfMeasurementTable([FromQuery] GetUnitsOfMeasurementTableRequest getUnitsOfMeasurementTableRequest)
        {
            // Measurement-unit rows selected by the unit code in the query. GetUnitsOfMeasurement
            // returns units without taking any input, while this action lets the caller pass a
            // code.
            Response<GetUnitsOfMeasurementTableResponse> response = await _sender.Send(getUnitsOfMeasurementTableRequest);
            return Ok(response);
        }

        /// <summary>
        /// Bu metod ile Cari Firma Çalışanını siler
        /// </summary>
        [HttpDelete]
        [SwaggerOperation(Summary = "Cari Firma Çalışan silinir", Description = "Bir Cari Firma Çalışan silmek için gerekli bilgileri giriniz.")]
        [SwaggerResponse(200, "Cari Firma Çalışan başarıyla silindi.")]
        [SwaggerResponse(400, "Geçersiz istek.")]
        public async Task<IActionResult> DeleteCustomerCompanyEmployees(DeleteCustomerCompanyEmployeesRequest deleteCustomerCompanyEmployeesRequest)
        {
            // Hosted on this controller, so it answers at api/Stock/DeleteCustomerCompanyEmployees
            // and needs the Stok role. Its request type and handler come from the customer
            // feature, and its parameter is bound from the JSON body.
            Response<DeleteCustomerCompanyEmployeesResponse> response = await _sender.Send(deleteCustomerCompanyEmployeesRequest);
            return Ok(response);
        }

        /// <summary>
        /// Bu metod ile Stok Fiyatını siler
        /// </summary>
        [HttpDelete]
        [SwaggerOperation(Summary = "Stok Fiyatı silinir", Description = "Bir Stok Fiyatını silmek için gerekli bilgileri giriniz.")]
        [SwaggerResponse(200, "Stok Fiyatı başarıyla silindi.")]
        [SwaggerResponse(400, "Geçersiz istek.")]
        public async Task<IActionResult> DeleteStockPrice(DeleteStockPriceRequest deleteStockPriceRequest)
        {
            // A DELETE that reads its parameter from the JSON body, so clients must send a body
            // with the request. An empty body fails binding, and [ApiController] answers 400
            // before the handler is reached.
            Response<DeleteStockPriceResponse> response = await _sender.Send(deleteStockPriceRequest);
            return Ok(response);
        }

        /// <summary>
        /// Bu metod ile Stok silinir
        /// </summary>
        [HttpDelete]
        [SwaggerOperation(Summary = "Stok silinir", Description = "Bir Stok silmek için gerekli bilgileri giriniz.")]
        [SwaggerResponse(200, "Stok başarıyla silindi.")]
        [SwaggerResponse(400, "Geçersiz istek.")]
        public async Task<IActionResult> DeleteStock(DeleteStockRequest deleteStockRequest)
        {
            // Removes a stock card. The decision about related prices, barcodes, suppliers or
            // movements is made entirely by the DeleteStockRequest handler, since nothing is
            // checked here.
            Response<DeleteStockResponse> response = await _sender.Send(deleteStockRequest);
            return Ok(response);
        }


        /// <summary>
        /// Bu metod ile Gönderilen CariId ye Göre Cari Bilgilerini  Getirir.
        /// </summary>
        [HttpGet]
        [SwaggerOperation(Summary = "Cari Bilgilerini Getirir", Description = "Gönderilen CariId ye Göre Cari Bilgilerini  Getirir")]
        [SwaggerResponse(200, "Gönderilen CariId ye Göre Cari Bilgileri Getirildi.")]
        [SwaggerResponse(400, "Geçersiz istek.")]
        public async Task<IActionResult> GetCustomerWithCustomerID([FromQuery] GetCustomerWithCustomerIDRequest getCustomerWithCustomerIDRequest)
        {
            // Customer lookup by customer ID from the query string, served from the stock routes.
            // It still requires the Stok role, because authorization is set on the controller.
            Response<GetCustomerWithCustomerIDResponse> response = await _sender.Send(getCustomerWithCustomerIDRequest);
            return Ok(response);
        }

        /// <summary>
        /// Bu metod ile Gönderilen StokKod a Göre Stok Bilgilerini  Getirir.
        /// </summary>
        [HttpGet]
        [SwaggerOperation(Summary = "Stok Bilgilerini Getirir", Description = "Gönderilen StokKod a Göre Stok Bilgilerini  Getirir")]
        [SwaggerResponse(200, "Gönderilen StokKod a Göre Stok Bilgileri Getirildi.")]
        [SwaggerResponse(400, "Geçersiz istek.")]
        public async Task<IActionResult> GetStockWithStockCode([FromQuery] GetStockWithStockCodeRequest getStockWithStockCodeRequest)
        {
            // Lookup by stock code instead of ID. The code arrives in the query string, so
            // characters such as & or + in a code must be URL-encoded by the caller.
            Response<GetStockWithStockCodeResponse> response = await _sender.Send(getStockWithStockCodeRequest);
            return Ok(response);
        }

        /// <summary>
        /// Bu metod ile Gönderilen StokTedarikciID a Göre Bir Stok Tedarikci siler
        /// </summary>
        [HttpDelete]
        [SwaggerOperation(Summary = "Stok Tedarikci silinir", Description = "Gönderilen StokTedarikciID a Göre Bir Stok Tedarikci silmek için gerekli bilgileri giriniz.")]
        [SwaggerResponse(200, "Gönderilen StokTedarikciID a Göre Stok Tedarikci başarıyla silindi.")]
        [SwaggerResponse(400, "Geçersiz istek.")]
        public async Task<IActionResult> DeleteStockSuppliers(DeleteStockSuppliersRequest deleteStockSuppliersRequest)
        {
            // Deletes one supplier row identified in the JSON body, which is bound because no
            // [FromQuery] is given on the parameter.
            Response<DeleteStockSuppliersResponse> response = await _sender.Send(deleteStockSuppliersRequest);
            return Ok(response);
        }


        /// <summary>
        /// Bu metod ile GetStokListesini getirir
        /// </summary>
        [HttpGet]
        [SwaggerOperation(Summary = "Stok Listesi Getirir", Description = "Gönderilen Filtrelere Göre Stok Listesi  Getirir")]
        [SwaggerResponse(200, "Gönderilen Filtrelere Göre Stok Listesi Getirildi.")]
        [SwaggerResponse(400, "Geçersiz istek.")]
        public async Task<IActionResult> GetStockList([FromQuery] GetStockListRequest getStockListRequest)
        {
            // Filtered stock list. Every filter arrives as a query-string value bound onto
            // GetStockListRequest, so filter names in the URL must match the property names of
            // that type.
            Response<GetStockListResponse> response = await _sender.Send(getStockListRequest);
            return Ok(response);
        }

        /// <summary>
        /// Bu metod ile GetStokFiyatListesini getirir
        /// </summary>
        [HttpGet]
        [SwaggerOperation(Summary = "Stok Fiyat Listesi Getirir", Description = "Gönderilen Filtrelere Göre Stok Fiyat Listesi  Getirir")]
        [SwaggerResponse(200, "Gönderilen Filtrelere Göre Stok Fiyat Listesi Getirildi.")]
        [SwaggerResponse(400, "Geçersiz istek.")]
        public async Task<IActionResult> GetStockPriceList([FromQuery] GetStockPriceListRequest getStockPriceListRequest)
        {
            // Price list built from query-string filters. Unlike GetStockPrices, which is scoped
            // to one stock, this action passes whatever filters the caller supplied to its own
            // handler.
            Response<GetStockPriceListResponse> response = await _sender.Send(getStockPriceListRequest);
            return Ok(response);
        }

        /// <summary>
        /// Bu metod ile Stok Hareket Raporu Listesini getirir
        /// </summary>
        [HttpGet]
        [SwaggerOperation(Summary = "Stok Hareket Raporu Listesi Getirir", Description = "Gönderilen Filtrelere Göre Stok Hareket Raporu Listesi  Getirir")]
        [SwaggerResponse(200, "Gönderilen Filtrelere Göre Stok Hareket Raporu Listesi Getirildi.")]
        [SwaggerResponse(400, "Geçersiz istek.")]
        public async Task<IActionResult> GetStockTransactionReport([FromQuery] StockTransactionReportRequest stockTransactionReportRequest)
        {
            // The action name and the request type differ. The URL is
            // api/Stock/GetStockTransactionReport, while MediatR routes to the handler for
            // StockTransactionReportRequest.
            Response<StockTransactionReportResponse> response = await _sender.Send(stockTransactionReportRequest);
            return Ok(response);
        }

        /// <summary>
        /// Bu metod ile Stok Sayım Listesini getirir
        /// </summary>
        [HttpGet]
        [SwaggerOperation(Summary = "Stok Sayım Listesi Getirir", Description = "Gönderilen Filtrelere Göre Stok Sayım Listesi  Getirir")]
        [SwaggerResponse(200, "Gönderilen Filtrelere Göre Stok Sayım Listesi Getirildi.")]
        [SwaggerResponse(400, "Geçersiz istek.")]
        public async Task<IActionResult> GetStockTakingWithDate([FromQuery] GetStockCensusRequest getStockTakingRequest)
        {
            // Callers use the URL api/Stock/GetStockTakingWithDate, because the route's [action]
            // token comes from the method name. The request type bound from the query, and the
            // handler it reaches, belong to GetStockCensusRequest.
            Response<GetStockCensusResponse> response = await _sender.Send(getStockTakingRequest);
            return Ok(response);
        }

        /// <summary>
        /// Bu metod ile Stok Sayım oluşturur
        /// </summary>
        [HttpPost]
        [SwaggerOperation(Summary = "Yeni Stok Sayım oluştur", Description = "Yeni bir Stok Sayım oluşturmak için gerekli bilgileri giriniz.")]
        [SwaggerResponse(200, "Stok Sayım başarıyla oluşturuldu.")]
        [SwaggerResponse(400, "Geçersiz istek.")]
        public async Task<IActionResult> CreateStockTaking(CreateStockCensusRequest createStockTakingRequest)
        {
            // The URL is api/Stock/CreateStockTaking, while the body is bound as
            // CreateStockCensusRequest. The created count is the record that DeleteStockCensus,
            // StockCensusCancellation and EnterTheCountDifferenceIntoTheStockTransaction later
            // operate on.
            Response<CreateStockCensusResponse> response = await _sender.Send(createStockTakingRequest);
            return Ok(response);
        }

        /// <summary>
        /// Bu metod ile Stok Kaydını getirir
        /// </summary>
        [HttpGet]
        [SwaggerOperation(Summary = "Stok Kaydını Getirir", Description = "Gönderilen Filtrelere Göre Stok Kaydını Getirir")]
        [SwaggerResponse(200, "Gönderilen Filtrelere Göre Stok Kaydı Getirildi.")]
        [SwaggerResponse(400, "Geçersiz istek.")]
        public async Task<IActionResult> GetStockWithBarcode([FromQuery] GetStockWithBarcodeRequest getStockWithBarcodeRequest)
        {
            // Lookup by barcode sent in the query string. Any trimming or normalising of the
            // barcode value is left to the handler.
            Response<GetStockWithBarcodeResponse> response = await _sender.Send(getStockWithBarcodeRequest);
            return Ok(response);
        }

        /// <summary>
        /// Bu metod ile Stok Kaydını getirir
        /// </summary>
        [HttpGet]
        [SwaggerOperation(Summary = "Stok Kaydını Getirir", Description = "Gönderilen Filtrelere Göre Stok Kaydını Getirir")]
        [SwaggerResponse(200, "Gönderilen Filtrelere Göre Stok Kaydı Getirildi.")]
        [SwaggerResponse(400, "Geçersiz istek.")]
        public async Task<IActionResult> GetStockWithBarcodeFromStokUnit([FromQuery] GetStockWithBarcodeFromStokUnitRequest getStockWithBarcodeFromStokUnitRequest)
        {
            // A second barcode lookup that uses its own request type, so it reaches a different
            // handler from GetStockWithBarcode even though both are bound from the query in the
            // same way.
            Response<GetStockWithBarcodeFromStokUnitResponse> response = await _sender.Send(getStockWithBarcodeFromStokUnitRequest);
            return Ok(response);
        }

        /// <summary>
        /// Bu metod ile Stok Payda getirir
        /// </summary>
        [HttpGet]
        [SwaggerOperation(Summary = "Stok Payda Getirir", Description = "Gönderilen Filtrelere Göre Stok Payda Getirir")]
        [SwaggerResponse(200, "Gönderilen Filtrelere Göre Stok Payda Getirildi.")]
        [SwaggerResponse(400, "Geçersiz istek.")]
        public async Task<IActionResult> GetStockUnitDenominator([FromQuery] GetStockUnitDenominatorRequest getStockUnitDenominatorRequest)
        {
            // Returns the unit denominator data selected by the query filters. Converting
            // quantities with it is the caller's or the handler's job, since this action does no
            // arithmetic.
            Response<GetStockUnitDenominatorResponse> response = await _sender.Send(getStockUnitDenominatorRequest);
            return Ok(response);
        }

        /// <summary>
        /// Bu metod ile Stok Sayım siler
        /// </summary>
        [HttpDelete]
        [SwaggerOperation(Summary = "Stok Sayım silinir", Description = "Bir Stok Sayım silmek için gerekli bilgileri giriniz.")]
        [SwaggerResponse(200, "Stok Sayım başarıyla silindi.")]
        [SwaggerResponse(400, "Geçersiz istek.")]
        public async Task<IActionResult> DeleteStockCensus(DeleteStockCensusRequest deleteStockTakingRequest)
        {
            // Deletes a count record described in the JSON body. The parameter name mentions
            // taking, but the bound type is DeleteStockCensusRequest.
            Response<DeleteStockCensusResponse> response = await _sender.Send(deleteStockTakingRequest);
            return Ok(response);
        }

        /// <summary>
        /// Bu metod ile Stok Sayım Iptali oluşturur
        /// </summary>
        [HttpPost]
        [SwaggerOperation(Summary = "Stok Sayım Iptali oluştur", Description = "bir Stok Sayım Iptali için gerekli bilgileri giriniz.")]
        [SwaggerResponse(200, "Stok Sayım başarıyla İptal edildi.")]
        [SwaggerResponse(400, "Geçersiz istek.")]
        public async Task<IActionResult> StockCensusCancellation(StockCensusCancellationRequest stockTakingCancellationRequest)
        {
            // A POST whose body is bound as StockCensusCancellationRequest and sent to that type's
            // handler.
            Response<StockCensusCancellationResponse> response = await _sender.Send(stockTakingCancellationRequest);
            return Ok(response);
        }

        /// <summary>
        /// Bu metod ile işlenmiş Stok Sayım Iptali oluşturur
        /// </summary>
        [HttpPost]
        [SwaggerOperation(Summary = "İşlenmiş Bir Stok Sayım Iptali oluştur", Description = "İşlenmiş Bir  Stok Sayım Iptali için gerekli bilgileri giriniz.")]
        [SwaggerResponse(200, "İşlenmiş Bir Stok Sayım başarıyla İptal edildi.")]
        [SwaggerResponse(400, "Geçersiz istek.")]
        public async Task<IActionResult> ProcessedStockCensusCancellation(ProcessedStockCensusCancellationRequest stockTakingCancellationRequest)
        {
            Response<ProcessedStockCensusCancellationResponse> response = await _sender.Send(stockTakingCancellationRequest);
            return Ok(response);
        }

        /// <summary>
        /// Bu metod ile Sayilmayan Stoklari Sifirlama işlemini yapar
        /// </summary>
        [HttpPost]
        [SwaggerOperation(Summary = "Sayilmayan Stoklari Sifirlama İşlemi", Description = "Sayilmayan Stoklari Sifirlamak için gerekli bilgileri giriniz.")]
        [SwaggerResponse(200, "Sayilmayan Stoklari Sifirlama işlemi Tamamlandı.")]
        [SwaggerResponse(400, "Geçersiz istek.")]
        public async Task<IActionResult> ResetUncountedStocks(ResetUncountedStocksRequest resetUncountedStocksRequest)
        {
            // Forwards the reset request from the body. GetUncountedStocks lists the stocks to be
            // reset, but this controller does not require that call to come first.
            Response<ResetUncountedStocksResponse> response = await _sender.Send(resetUncountedStocksRequest);
            return Ok(response);
        }

        /// <summary>
        /// Bu metod ile Stok Etiket Basımı Listesini getirir
        /// </summary>
        [HttpGet]
        [SwaggerOperation(Summary = "Stok Etiket Basımı Listesini Getirir", Description = "Gönderilen Filtrelere Göre Stok Etiket Basımı Listesini Getirir")]
        [SwaggerResponse(200, "Gönderilen Filtrelere Göre Stok Etiket Basımı Listesini Getirildi.")]
        [SwaggerResponse(400, "Geçersiz istek.")]
        public async Task<IActionResult> GetStockLabelsPrinting([FromQuery] StockLabelsPrintingRequest stockLabelsPrintingRequest)
        {
            // A GET that returns label-printing data as JSON, like every other action here.
            // Producing the printed output itself is outside this action.
            Response<StockLabelsPrintingResponse> response = await _sender.Send(stockLabelsPrintingRequest);
            return Ok(response);
        }

        /// <summary>
        /// Bu metod ile Olcu Birim Bilgilerini Kaydeder
        /// </summary>
        [HttpPost]
        [SwaggerOperation(Summary = "Olcu Birim Bilgilerini Kaydeder", Description = "Olcu Birim Bilgilerini Kaydetmek için gerekli bilgileri giriniz.")]
        [SwaggerResponse(200, "Olcu Birim Bilgilerini Kayıt işlemi Tamamlandı.")]
        [SwaggerResponse(400, "Geçersiz istek.")]
        public async Task<IActionResult> CreateUnitofMeasurement(CreateUnitofMeasurementRequest createUnitofMeasurementRequest)
        {
            // Saves a measurement unit from the JSON body. Afterwards the unit appears in the
            // results of GetUnitsOfMeasurement and GetUnitsOfMeasurementTable only if their
            // handlers read the same store.
            Response<CreateUnitofMeasurementResponse> response = await _sender.Send(createUnitofMeasurementRequest);
            return Ok(response);
        }

        /// <summary>
        /// Bu metod ile Gönderilen Filtrelere Göre Hizmet Kartı Listesini getirir
        /// </summary>
        [HttpGet]
        [SwaggerOperation(Summary = "Hizmet Kartı Listesini Getirir", Description = "Hizmet Kartı  Listesini Getirir")]
        [SwaggerResponse(200, "Gönderilen Filtrelere Göre Hizmet Kartı Listesini Getirildi.")]
        [SwaggerResponse(400, "Geçersiz istek.")]
        public async Task<IActionResult> GetServiceCardList([FromQuery] GetServiceCardListRequest getServiceCardListRequest)
        {
            // Service-card list selected by query-string filters. ServiceRecord and
            // DeleteServiceRecord handle the writes for service records.
            Response<GetServiceCardListResponse> response = await _sender.Send(getServiceCardListRequest);
            return Ok(response);
        }

        /// <summary>
        /// Bu metod ile Gönderilen Filtrelere Göre Stok Envanter Raprounu getirir
        /// </summary>
        [HttpGet]
        [SwaggerOperation(Summary = "Stok Envanter Raporunu Getirir", Description = "Stok Envanter Raporunu Getirir")]
        [SwaggerResponse(200, "Gönderilen Filtrelere Göre Stok Envanter Raporunu Getirildi.")]
        [SwaggerResponse(400, "Geçersiz istek.")]
        public async Task<IActionResult> GetStockInventoryReport([FromQuery] GetStockInventoryReportRequest getStockInventoryReportRequest)
        {
            // Inventory report built from query filters. As with the other reports, the size of
            // the result is limited only by what the handler returns.
            Response<GetStockInventoryReportResponse> response = await _sender.Send(getStockInventoryReportRequest);
            return Ok(response);
        }

        /// <summary>
        /// Bu metod ile Yeni bir Depo Bilgisi Kaydının yapar
        /// </summary>
        [HttpPost]
        [SwaggerOperation(Summary = "Yeni Bir Depo Kayıt İşlemini Yapar", Description = "Yeni Bir Depo Bilgilerini Kaydetmek için gerekli bilgileri giriniz.")]
        [SwaggerResponse(200, "Yeni Bir Depo Kayıt işlemi Tamamlandı.")]
        [SwaggerResponse(400, "Geçersiz istek.")]
        public async Task<IActionResult> CreateWarehouses(CreateWarehousesRequest createWarehousesRequest)
        {
            // Creates a warehouse from the JSON body. Duplicate warehouse codes are detected, if
            // at all, by the handler, since nothing is checked before Send.
            Response<CreateWarehousesResponse> response = await _sender.Send(createWarehousesRequest);
            return Ok(response);
        }

        /// <summary>
        /// Bu metod ile Yeni bir Depo Transfer Bilgisi Kaydının yapar
        /// </summary>
        [HttpPost]
        [SwaggerOperation(Summary = "Yeni Bir Depo Transferi Kayıt İşlemini Yapar", Description = "Yeni Bir Depo Transferi Bilgilerini Kaydetmek için gerekli bilgileri giriniz.")]
        [SwaggerResponse(200, "Yeni Bir Depo Transferi Kayıt işlemi Tamamlandı.")]
        [SwaggerResponse(400, "Geçersiz istek.")]
        public async Task<IActionResult> WarehouseTransferProcessing(WarehouseTransferProcessingRequest warehouseTransferProcessingRequest)
        {
            // Records a transfer between warehouses from the JSON body. GetWarehouseTransferReport
            // reads these transfers back through its own handler.
            Response<WarehouseTransferProcessingResponse> response = await _sender.Send(warehouseTransferProcessingRequest);
            return Ok(response);
        }

        /// <summary>
        /// Bu metod ile Depo Transfer Raporunu getirir
        /// </summary>
        [HttpGet]
        [SwaggerOperation(Summary = "Depo Transfer Raporunu Getirir", Description = "Depo Transfer Raporunu Getirir")]
        [SwaggerResponse(200, "Gönderilen Filtrelere Göre Depo Transfer Raporunu Getirildi.")]
        [SwaggerResponse(400, "Geçersiz istek.")]
        public async Task<IActionResult> GetWarehouseTransferReport([FromQuery] WarehouseTransferReportRequest warehouseTransferReportRequest)
        {
            // Transfer report bound from the query string. Date and warehouse filters must use the
            // property names of WarehouseTransferReportRequest.
            Response<WarehouseTransferReportResponse> response = await _sender.Send(warehouseTransferReportRequest);
            return Ok(response);
        }

        /// <summary>
        /// Bu metod ile "Sayım Farklarını İşleme"yi yapar
        /// </summary>
        [HttpPost]
        [SwaggerOperation(Summary = "Sayım Farklarını İşleme İşlemini Yapar", Description = "Sayım Farklarını İşleme Bilgilerini Kaydetmek için gerekli bilgileri giriniz.")]
        [SwaggerResponse(200, "Yeni Bir Sayım Farklarını Kayıt işlemi Tamamlandı.")]
        [SwaggerResponse(400, "Geçersiz istek.")]
        public async Task<IActionResult> EnterTheCountDifferenceIntoTheStockTransaction(EnterTheCountDifferenceIntoTheStockTransactionRequest enterTheCountDifferenceIntoTheStockTransactionRequest)
        {
            // Writes count differences into stock movements through the handler for this request
            // type. It is a separate call from CreateStockTaking and from ResetUncountedStocks,
            // and this controller does not link them.
            Response<EnterTheCountDifferenceIntoTheStockTransactionResponse> response = await _sender.Send(enterTheCountDifferenceIntoTheStockTransactionRequest);
            return Ok(response);
        }

        /// <summary>
        /// Bu metod ile Sıfırlanacak Stoklar Listesini getirir
        /// </summary>
        [HttpGet]
        [SwaggerOperation(Summary = "Sıfırlanacak Stoklar Listesi Getirir", Description = "Filtrelere Göre Sıfırlanacak Stoklar Listesini Getirir")]
        [SwaggerResponse(200, "Gönderilen Filtrelere Göre Sıfırlanacak Stoklar Listesi Getirildi.")]
        [SwaggerResponse(400, "Geçersiz istek.")]
        public async Task<IActionResult> GetUncountedStocks([FromQuery] GetUncountedStocksRequest getUncountedStocksRequest)
        {
            // Lists the stocks that were not counted, selected by query filters. This is the
            // read-only side of ResetUncountedStocks.
            Response<GetUncountedStocksResponse> response = await _sender.Send(getUncountedStocksRequest);
            return Ok(response);
        }

        /// <summary>
        /// Bu metod ile Stok Hareketi Kayıt Bilgilerini Kaydı yapar.
        /// </summary>
        [HttpPost]
        [SwaggerOperation(Summary = "Stok Hareketi Kaydetme İşlemini Yapar", Description = "Stok Hareketi Bilgilerini Kaydetmek için gerekli bilgileri giriniz.")]
        [SwaggerResponse(200, "Yeni Bir Stok Hareketi Kayıt işlemi Tamamlandı.")]
        [SwaggerResponse(400, "Geçersiz istek.")]
        public async Task<IActionResult> StockTransactionSave(StockTransactionSaveRequest stockTransactionSaveRequest)
        {
            // Saves a stock movement from the JSON body. The reports served by
            // GetStockTransactionReport and GetByBalanceToStock come from their own handlers.
            Response<StockTransactionSaveResponse> response = await _sender.Send(stockTransactionSaveRequest);
            return Ok(response);
        }

        /// <summary>
        /// Bu metod ile seçili stok için alış/satış fiyatlarını topluca günceller
        /// </summary>
        [HttpPut]
        [Consumes("application/json")]
        [SwaggerOperation(Summary = "Stok alış/satış fiyatlarını güncelle", Description = "Seçili stok için alış 1-2-3 ve satış 1-2-3 fiyatlarını günceller.")]
        [SwaggerResponse(200, "Stok fiyatları başarıyla güncellendi.")]
        [SwaggerResponse(400, "Geçersiz istek.")]
        public async Task<IActionResult> UpdateStockPrices([FromBody] UpdateStockPricesRequest updateStockPricesRequest)
        {
            // The only PUT action, and the only one with an explicit [FromBody]. Together with
            // [Consumes], a non-JSON Content-Type gets 415 and a missing body gets 400, so the
            // handler always receives a bound UpdateStockPricesRequest.
            Response<UpdateStockPricesResponse> response = await _sender.Send(updateStockPricesRequest);
            return Ok(response);
        }

        /// <summary>
        /// Bu metod ile Ambar Giris Cikis Raprounu getirir
        /// </summary>
        [HttpGet]
        [SwaggerOperation(Summary = "Ambar Giris Cikis Raporu", Description = "Filtrelere Göre Ambar Giris Cikis Raprounu Getirir")]
        [SwaggerResponse(200, "Gönderilen Filtrelere Göre Ambar Giris Cikis Raporu Getirildi.")]
        [SwaggerResponse(400, "Geçersiz istek.")]
        public async Task<IActionResult> WarehouseEntryExitReport([FromQuery] GetWarehouseEntryExitReportRequest getWarehouseEntryExitReportRequest)
        {
            // The URL is api/Stock/WarehouseEntryExitReport, without the Get prefix that the
            // request type GetWarehouseEntryExitReportRequest carries. Callers must use the method
            // name.
            Response<GetWarehouseEntryExitReportResponse> response = await _sender.Send(getWarehouseEntryExitReportRequest);
            return Ok(response);
        }

        /// <summary>
        /// Bu metod ile Depo bakiye raprounu getirir
        /// </summary>
        [HttpGet]
        [SwaggerOperation(Summary = "Depo Bakiye Raporu", Description = "Filtrelere Göre Depo Bakiye Raporunu Getirir")]
        [SwaggerResponse(200, "Gönderilen Filtrelere Göre Depo Bakiye Raporu Getirildi.")]
        [SwaggerResponse(400, "Geçersiz istek.")]
        public async Task<IActionResult> WarehouseMovementReport([FromQuery] WarehouseMovementReportRequest warehouseMovementReportRequest)
        {
            // The URL ends in WarehouseMovementReport, while the Swagger text presents it as a
            // balance report. The data returned is whatever the WarehouseMovementReportRequest
            // handler builds from the query filters.
            Response<WarehouseMovementReportResponse> response = await _sender.Send(warehouseMovementReportRequest);
            return Ok(response);
        }

        /// <summary>
        /// Bu metod ile Hareketli depo raprounu getirir
        /// </summary>
        [HttpGet]
        [SwaggerOperation(Summary = "Hareketli Depo Raporu", Description = "Filtrelere Göre Hareketli Depo Raporunu Getirir")]
        [SwaggerResponse(200, "Gönderilen Filtrelere Göre Hareketli Depo Raporu Getirildi.")]
        [SwaggerResponse(400, "Geçersiz istek.")]
        public async Task<IActionResult> GetMovingWarehouseReport([FromQuery] GetMovingWarehouseReportRequest getMovingWarehouseReportRequest)
        {
            // Report over warehouses that have movements, selected by query-string filters. It is
            // bound and forwarded exactly like the other report actions.
            Response<GetMovingWarehouseReportResponse> response = await _sender.Send(getMovingWarehouseReportRequest);
            return Ok(response);
        }

        /// <summary>
        /// Bu metod ile Hizmet Kaydı Kaydını yapar
        /// </summary>
        [HttpPost]
        [SwaggerOperation(Summary = "Hizmet Kaydı Kaydetme İşlemini Yapar", Description = "Hizmet Kaydı Bilgilerini Kaydetmek için gerekli bilgileri giriniz.")]
        [SwaggerResponse(200, "Yeni Bir Hizmet Kaydı Kayıt işlemi Tamamlandı.")]
        [SwaggerResponse(400, "Geçersiz istek.")]
        public async Task<IActionResult> ServiceRecord(ServiceRecordRequest serviceRecordRequest)
        {
            // Saves a service record from the JSON body. The action shares its name with the
            // request type's namespace, and its URL is api/Stock/ServiceRecord.
            Response<ServiceRecordResponse> response = await _sender.Send(serviceRecordRequest);
            return Ok(response);
        }

        /// <summary>
        /// Bu metod ile Hizmet Kaydını siler
        /// </summary>
        [HttpDelete]
        [SwaggerOperation(Summary = "Hizmet Kaydı silinir", Description = "Bir Hizmet Kaydı silmek için gerekli bilgileri giriniz.")]
        [SwaggerResponse(200, "Hizmet Kaydı başarıyla silindi.")]
        [SwaggerResponse(400, "Geçersiz istek.")]
        public async Task<IActionResult> DeleteServiceRecord(DeleteServiceRecordRequest deleteServiceRecordRequest)
        {
            // Deletes a service record identified in the JSON body of a DELETE request. A missing
            // body is answered with 400 before this line runs.
            Response<DeleteServiceRecordResponse> response = await _sender.Send(deleteServiceRecordRequest);
            return Ok(response);
        }

        /// <summary>
        /// Bu metod ile istisna kodlarını getirir
        /// </summary>
        [HttpGet]
        [SwaggerOperation(Summary = "Istisna Kodlarını Getirir", Description = "Filtrelere Göre Istisna Kodlarını Getirir")]
        [SwaggerResponse(200, "Gönderilen Filtrelere Göre Istisna Kodları Getirildi.")]
        [SwaggerResponse(400, "Geçersiz istek.")]
        public async Task<IActionResult> GetExemptionCode([FromQuery] GetExemptionCodeRequest getExemptionCodeRequest)
        {
            // Reads exemption codes using query-string filters. The request type is the only input
            // the handler receives.
            Response<GetExemptionCodeResponse> response = await _sender.Send(getExemptionCodeRequest);
            return Ok(response);
        }

        /// <summary>
        /// Bu metod ile Depo Eşitleme yapar
        /// </summary>
        [HttpPost]
        [SwaggerOperation(Summary = "Depo Eşitleme İşlemini Yapar", Description = "Depo Eşitleme yapmak için gerekli bilgileri giriniz.")]
        [SwaggerResponse(200, "Depo Eşitleme işlemi Tamamlandı.")]
        [SwaggerResponse(400, "Geçersiz istek.")]
        public async Task<IActionResult> WarehouseBalancingProcess(WarehouseBalancingProcessRequest warehouseBalancingProcessRequest)
        {
            // Runs warehouse balancing from the JSON body. Whatever stock movements this produces
            // are created by the handler, not by this action.
            Response<WarehouseBalancingProcessResponse> response = await _sender.Send(warehouseBalancingProcessRequest);
            return Ok(response);
        }
    }
}
