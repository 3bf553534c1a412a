/*
 * Exposes the cash-box module as HTTP endpoints. Each endpoint takes one request object, hands it
 * to MediatR's ISender, and returns the handler's Response wrapper inside a 200 result. No
 * business logic lives here: the type of the bound request alone picks which handler runs. Adding
 * an endpoint therefore means adding a request, response and handler in the application layer and
 * a thin action here. Role authorisation and the action-named routes are set on the class, so
 * every action shares them.
 */
using ZensaRo.Application.Features.Case.CaseTransaction;
using ZensaRo.Application.Features.Case.CaseTransactionList;
using ZensaRo.Application.Features.Case.CreateCase;
using ZensaRo.Application.Features.Case.CreateCaseTransaction;
using ZensaRo.Application.Features.Case.DeleteCaseTransaction;
using ZensaRo.Application.Features.Case.GetCase;
using ZensaRo.Application.Features.Case.GetCaseCode;
using ZensaRo.Application.Features.Case.GetCaseGeneralStatusReport;
using ZensaRo.Application.Models;
using MediatR;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Swashbuckle.AspNetCore.Annotations;

namespace ZensaRo.Api.Controllers
{
    /// <summary>
    /// [ApiController] turns invalid model state into an automatic 400 before the action runs, and
    /// binds complex parameters that have no source attribute from the request body. The route
    /// template gives each action its own path, so CreateCase is reached at api/Case/CreateCase,
    /// and renaming a method changes its URL.
    /// </summary>
    [ApiController]
    [Authorize(Roles = "Kasa")]
    [Route("api/[controller]/[action]")]
    [Produces("application/json")]
    [SwaggerTag("Kasa modülü ile ilgili işlemleri içerir.")]
    public class CaseController:BaseController
    {
        /// <summary>
        /// Set once by the constructor from dependency injection and used by every action to
        /// dispatch its request.
        /// </summary>
        private ISender _sender;

        /// <summary>
        /// The MediatR sender comes from the service container; the controller holds no other
        /// state, so each request's controller instance works only through this sender.
        /// </summary>
        public CaseController(ISender sender)
        {
            _sender = sender;
        }
        [HttpPost]
        [SwaggerOperation(Summary = "Yeni kasa oluştur", Description = "Yeni bir kasa oluşturmak için gerekli bilgileri giriniz.")]
        [SwaggerResponse(200, "Kasa başarıyla oluşturuldu.")]
        [SwaggerResponse(400, "Geçersiz istek.")]
        public async Task<IActionResult> CreateCase(CreateCaseRequest createCaseRequest)
        {
            // Send resolves the handler registered for CreateCaseRequest, and the result is
            // returned with status 200 whatever the Response carries, so callers must read the
            // body to learn the outcome.
            Response<CreateCaseResponse> response = await _sender.Send(createCaseRequest);
            return Ok(response);
        }
        /// <summary>
        /// The parameter has no source attribute, so under [ApiController] inference the request is
        /// read from the JSON body of the DELETE, unlike the query-bound GET actions.
        /// </summary>
        [HttpDelete]
        [SwaggerOperation(Summary = "Kasa silinir", Description = "Bir kasa silmek için gerekli bilgileri giriniz.")]
        [SwaggerResponse(200, "Kasa başarıyla silindi.")]
        [SwaggerResponse(400, "Geçersiz istek.")]
        public async Task<IActionResult> DeleteCase(DeleteCaseRequest deleteCaseRequest)
        {
            Response<DeleteCaseResponse> response = await _sender.Send(deleteCaseRequest);
            return Ok(response);
        }
        /// <summary>
        /// The transfer request and response types are written with their full namespace, as no
        /// using directive above imports it; the other transfer-movement actions below do the same.
        /// </summary>
        [HttpPost]
        [SwaggerOperation(Summary = "Yeni kasa transferi oluştur", Description = "Yeni bir kasa transferi oluşturmak için gerekli bilgileri giriniz.")]
        [SwaggerResponse(200, "Kasa transferi başarıyla oluşturuldu.")]
        [SwaggerResponse(400, "Geçersiz istek.")]
        public async Task<IActionResult> CreateCaseTransfer([FromBody] Application.Features.Case.CreateCaseTransfer.CreateCaseTransferRequest createCaseTransferRequest)
        {
            Response<Application.Features.Case.CreateCaseTransfer.CreateCaseTransferResponse> response = await _sender.Send(createCaseTransferRequest);
            return Ok(response);
        }
        [HttpPost]
        [SwaggerOperation(Summary = "Yeni kasa hareketi oluştur", Description = "Yeni bir kasa hareketi oluşturmak için gerekli bilgileri giriniz.")]
        [SwaggerResponse(200, "Kasa hareketi başarıyla oluşturuldu.")]
        [SwaggerResponse(400, "Geçersiz istek.")]
        public async Task<IActionResult> CreateCaseTransaction([FromBody] CreateCaseTransactionRequest createCaseTransactionRequest)
        {
            Response<CreateCaseTransactionResponse> response = await _sender.Send(createCaseTransactionRequest);
            return Ok(response);
        }
        /// <summary>
        /// Like DeleteCase, the parameter is body-bound by inference, so clients must send a JSON
        /// body with this DELETE request.
        /// </summary>
        [HttpDelete]
        [SwaggerOperation(Summary = "kasa hareketi silme", Description = "kasa hareketi silmek için gerekli bilgileri giriniz.")]
        [SwaggerResponse(200, "Kasa hareketi başarıyla silindi.")]
        [SwaggerResponse(400, "Geçersiz istek.")]
        public async Task<IActionResult> DeleteCaseTransaction(DeleteCaseTransactionRequest deleteCaseTransactionRequest)
        {
            Response<DeleteCaseTransactionResponse> response = await _sender.Send(deleteCaseTransactionRequest);
            return Ok(response);
        }
        /// <summary>
        /// [FromQuery] binds the request's properties from query-string keys matching their names,
        /// so this GET needs no body.
        /// </summary>
        [HttpGet]
        [SwaggerOperation(Summary = "Kasa Getir", Description = "Aktif Olan Tüm Kasa Kayıtlarını Getirir.")]
        [SwaggerResponse(200, "Aktif Olan Kasa Kayıtları Getirildi.")]
        [SwaggerResponse(400, "Geçersiz istek.")]
        public async Task<IActionResult> GetCase([FromQuery] GetCaseRequest getCaseRequest)
        {
            Response<GetCaseResponse> response = await _sender.Send(getCaseRequest);
            return Ok(response);
        }
        /// <summary>
        /// Filtering by id or code is decided by the handler for GetCaseWithCodeRequest; this
        /// action only binds the query and forwards it.
        /// </summary>
        [HttpGet]
        [SwaggerOperation(Summary = "Kasa Getir", Description = "Id veya Kod a Filtrelerine Göre Kasa Kayıtlarını Getirir.")]
        [SwaggerResponse(200, "Id veya Kod a Filtrelerine Göre Kasa Kayıtları Getirildi.")]
        [SwaggerResponse(400, "Geçersiz istek.")]
        public async Task<IActionResult> GetCaseWithCode([FromQuery] GetCaseWithCodeRequest getCaseWithCodeRequest)
        {
            Response<GetCaseWithCodeResponse> response = await _sender.Send(getCaseWithCodeRequest);
            return Ok(response);
        }
        /// <summary>
        /// Reached at api/Case/GetCaseCode; because routes use the method name, this path and
        /// GetCaseWithCode stay distinct though both return case records.
        /// </summary>
        [HttpGet]
        [SwaggerOperation(Summary = "Kasa Getir", Description = "Id Filtrelesine Göre Kasa Kayıtlarını Getirir.")]
        [SwaggerResponse(200, "Id Filtrelesine Göre Kasa Kayıtları Getirildi.")]
        [SwaggerResponse(400, "Geçersiz istek.")]
        public async Task<IActionResult> GetCaseCode([FromQuery] GetCaseCodeRequest getCaseCodeRequest)
        {
            Response<GetCaseCodeResponse> response = await _sender.Send(getCaseCodeRequest);
            return Ok(response);
        }
        /// <summary>
        /// The list lookup and the single movement lookup below use separate request types, so each
        /// goes to its own handler even though both bind filters from the query.
        /// </summary>
        [HttpGet]
        [SwaggerOperation(Summary = "Kasa Hareket Listesi Getir", Description = "Filtrelelere Göre Kasa Hareket Listesi Kayıtlarını Getirir.")]
        [SwaggerResponse(200, "Filtrelelere Göre Kasa Hareket Listesi Kayıtlarını Getirildi.")]
        [SwaggerResponse(400, "Geçersiz istek.")]
        public async Task<IActionResult> GetCaseTransactionList([FromQuery] GetCaseTransactionListRequest getCaseTransactionListRequest)
        {
            Response<GetCaseTransactionListResponse> response = await _sender.Send(getCaseTransactionListRequest);
            return Ok(response);
        }
        [HttpGet]
        [SwaggerOperation(Summary = "Kasa Hareket Getir", Description = "Filtrelelere Göre Kasa Hareket Kayıtlarını Getirir.")]
        [SwaggerResponse(200, "Filtrelelere Göre Kasa Hareket Kayıtlarını Getirildi.")]
        [SwaggerResponse(400, "Geçersiz istek.")]
        public async Task<IActionResult> GetCaseTransaction([FromQuery] GetCaseTransactionRequest getCaseTransactionRequest)
        {
            Response<GetCaseTransactionResponse> response = await _sender.Send(getCaseTransactionRequest);
            return Ok(response);
        }
        /// <summary>
        /// The general status report is built entirely by its handler; the action adds nothing to
        /// the filters it receives.
        /// </summary>
        [HttpGet]
        [SwaggerOperation(Summary = "Kasa Genel Durum Raporu Getir", Description = "Filtrelelere Göre Kasa Genel Durum Raporu Kayıtlarını Getirir.")]
        [SwaggerResponse(200, "Filtrelelere Göre Kasa Genel Durum Raporu Kayıtlarını Getirildi.")]
        [SwaggerResponse(400, "Geçersiz istek.")]
        public async Task<IActionResult> GetCaseGeneralStatusReport([FromQuery] GetCaseGeneralStatusReportRequest getCaseGeneralStatusReportRequest)
        {
            Response<GetCaseGeneralStatusReportResponse> response = await _sender.Send(getCaseGeneralStatusReportRequest);
            return Ok(response);
        }
        /// <summary>
        /// Transfer movement reads use their own request type and handler, separate from the create
        /// action at CreateCaseTransfer.
        /// </summary>
        [HttpGet]
        [SwaggerOperation(Summary = "Kasa Transfer Kayıtlarını Getirir", Description = "Filtrelelere Göre Kasa Transfer Kayıtlarını Kayıtlarını Getirir.")]
        [SwaggerResponse(200, "Filtrelelere Göre Kasa Transfer Kayıtları Getirildi.")]
        [SwaggerResponse(400, "Geçersiz istek.")]
        public async Task<IActionResult> GetCaseTransferMovements([FromQuery] Application.Features.Case.GetCaseTransferMovements.GetCaseTransferMovementsRequest getCaseTransferMovementsRequest)
        {
            Response<Application.Features.Case.GetCaseTransferMovements.GetCaseTransferMovementsResponse> response = await _sender.Send(getCaseTransferMovementsRequest);
            return Ok(response);
        }

        /// <summary>
        /// Shares the POST verb with CreateCaseTransfer; only the action name in the route tells
        /// the two endpoints apart.
        /// </summary>
        [HttpPost]
        [SwaggerOperation(Summary = "Yeni kasa transfer hareketi oluştur", Description = "Yeni bir kasa transfer hareketi oluşturmak için gerekli bilgileri giriniz.")]
        [SwaggerResponse(200, "Kasa transfer hareketi başarıyla oluşturuldu.")]
        [SwaggerResponse(400, "Geçersiz istek.")]
        public async Task<IActionResult> CreateCaseTransferMovements([FromBody] Application.Features.Case.CreateCaseTransferMovements.CreateCaseTransferMovementsRequest createCaseTransferMovementsRequest)
        {
            Response<Application.Features.Case.CreateCaseTransferMovements.CreateCaseTransferMovementsResponse> response = await _sender.Send(createCaseTransferMovementsRequest);
            return Ok(response);
        }

        /// <summary>
        /// Body-bound by inference like the other deletes; which field identifies the movement is
        /// set by DeleteCaseTransferMovementsRequest, not here.
        /// </summary>
        [HttpDelete]
        [SwaggerOperation(Summary = "kasa transfer hareketi silme", Description = "GuidId Filtresi ile kasa transfer hareketi silmek için gerekli bilgileri giriniz.")]
        [SwaggerResponse(200, "GuidId Filtresi ile Kasa transfer hareketi başarıyla silindi.")]
        [SwaggerResponse(400, "Geçersiz istek.")]
        public async Task<IActionResult> DeleteCaseTransferMovements(Application.Features.Case.DeleteCaseTransferMovements.DeleteCaseTransferMovementsRequest deleteCaseTransferMovementsRequest)
        {
            // As in every action, exceptions thrown by the handler pass out of Send without being
            // caught here, leaving them to whatever middleware the host configures.
            Response<Application.Features.Case.DeleteCaseTransferMovements.DeleteCaseTransferMovementsResponse> response = await _sender.Send(deleteCaseTransferMovementsRequest);
            return Ok(response);
        }

    }
}
