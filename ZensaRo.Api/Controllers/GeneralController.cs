/*
 * Exposes HTTP endpoints for the General module, including districts, required fields, group
 * codes, company data, special parameters, documents, salespeople and general settings. Every
 * action binds its input into a request object, hands it to the MediatR sender, and wraps the
 * handler's Response<T> in a 200 OK result. No action inspects or changes the result, so any
 * success or failure flag inside Response<T> reaches the client in the JSON body, not in the HTTP
 * status. The controller keeps no state between requests beyond the injected sender.
 */
using ZensaRo.Application.Features.General.CreateGroupCodes;
using ZensaRo.Application.Features.General.County;
using ZensaRo.Application.Features.General.DeleteDocuments;
using ZensaRo.Application.Features.General.DeleteGroupCodes;
using ZensaRo.Application.Features.General.Documents;
using ZensaRo.Application.Features.General.GetByDocuments;
using ZensaRo.Application.Features.General.GetCompany;
using ZensaRo.Application.Features.General.GetGroupCodes;
using ZensaRo.Application.Features.General.GetRequiredFields;
using ZensaRo.Application.Features.General.GetSpecialParameter;
using ZensaRo.Application.Features.General.GroupCodesControl;
using ZensaRo.Application.Features.Salesman.CreateSalesman;
using ZensaRo.Application.Features.Salesman.DeleteSalesman;
using ZensaRo.Application.Features.Settings.GeneralSettings;
using ZensaRo.Application.Features.Settings.GeneralSettingsSave;
using ZensaRo.Application.Models;
using MediatR;
using Microsoft.AspNetCore.Mvc;
using Swashbuckle.AspNetCore.Annotations;

namespace ZensaRo.Api.Controllers
{
    /// <summary>
    /// With [action] in the route, each method name becomes the last path segment, so GetByCounty
    /// is served at api/General/GetByCounty. [ApiController] rejects invalid models with an
    /// automatic 400 before any action runs, which is the only place the documented 400 responses
    /// can come from in this class.
    /// </summary>
    [ApiController]
    [Route("api/[controller]/[action]")]
    [Produces("application/json")]
    [SwaggerTag("Genel modülü ile ilgili işlemleri içerir.")]
    public class GeneralController : BaseController
    {
        /// <summary>
        /// Set once in the constructor and never reassigned; all actions share this sender to
        /// dispatch their requests to handlers.
        /// </summary>
        readonly ISender _mediator;

        /// <summary>
        /// The sender comes from dependency injection; the base class constructor receives nothing
        /// from here.
        /// </summary>
        public GeneralController(ISender sender)
        {
            _mediator = sender;
        }

        /// <summary>
        /// Query-string values bind to the properties of GetByCountyRequest, which then goes
        /// unchanged to its handler.
        /// </summary>
        [HttpGet]
        [SwaggerOperation(Summary = "Ilce Bilgilerini Getir", Description = "Ilce Isim Filtrelesine Ilce Bilgilerini Getirir.")]
        [SwaggerResponse(StatusCodes.Status200OK, "Ilce Isim Filtrelesine Ilce Bilgileri Getirildi.")]
        [SwaggerResponse(StatusCodes.Status400BadRequest, "Geçersiz istek.")]
        public async Task<IActionResult> GetByCounty([FromQuery] GetByCountyRequest getByCountyRequest)
        {
            // Any exception thrown by the handler propagates out of this action, because nothing
            // here catches it.
            Response<GetByCountyResponse> response = await _mediator.Send(getByCountyRequest);
            return Ok(response);
        }


        /// <summary>
        /// The document request is read from the JSON body; a body that fails model validation is
        /// rejected by [ApiController] before the handler is called.
        /// </summary>
        [HttpPost]
        [SwaggerOperation(Summary = "Yeni Belge oluştur", Description = "Yeni bir Belge oluşturmak için gerekli bilgileri giriniz.")]
        [SwaggerResponse(StatusCodes.Status200OK, "Belge başarıyla oluşturuldu.")]
        [SwaggerResponse(StatusCodes.Status400BadRequest, "Geçersiz istek.")]

        public async Task<IActionResult> CreateDocuments([FromBody] CreateDocumentsRequest createDocumentsRequest)
        {
            Response<CreateDocumentsResponse> response = await _mediator.Send(createDocumentsRequest);
            return Ok(response);
        }

        /// <summary>
        /// The parameter has no binding attribute, so [ApiController] infers [FromBody] for this
        /// complex type, and this DELETE endpoint therefore expects a JSON body.
        /// </summary>
        [HttpDelete]
        [SwaggerOperation(Summary = "Belge silinir", Description = "Bir Belge silmek için gerekli bilgileri giriniz.")]
        [SwaggerResponse(StatusCodes.Status200OK, "Belge başarıyla silindi.")]
        [SwaggerResponse(StatusCodes.Status400BadRequest, "Geçersiz istek.")]
        public async Task<IActionResult> DeleteDocuments(DeleteDocumentsRequest deleteDocumentsRequest)
        {
            Response<DeleteDocumentsResponse> response = await _mediator.Send(deleteDocumentsRequest);
            return Ok(response);
        }

        /// <summary>
        /// Filters bind from the query string, and the handler's result comes back as-is inside a
        /// 200 response.
        /// </summary>
        [HttpGet]
        [SwaggerOperation(Summary = "Zorunlu Alanlar Bilgilerini Getir", Description = "Modul Filtrelesine Zorunlu Alanlar Bilgilerini Getirir.")]
        [SwaggerResponse(StatusCodes.Status200OK, "Modul Isim Filtrelesine Zorunlu Alanlar Bilgileri Getirildi.")]
        [SwaggerResponse(StatusCodes.Status400BadRequest, "Geçersiz istek.")]
        public async Task<IActionResult> GetRequiredFields([FromQuery] GetRequiredFieldsRequest getRequiredFieldsRequest)
        {
            Response<GetRequiredFieldsResponse> response = await _mediator.Send(getRequiredFieldsRequest);
            return Ok(response);
        }

        /// <summary>
        /// Same query-to-handler path as the other GET lookups; the filter values reach the handler
        /// exactly as bound.
        /// </summary>
        [HttpGet]
        [SwaggerOperation(Summary = "Grup Kodları Bilgilerini Getir", Description = "Tur Filtrelesine Göre Grup Kodları Bilgilerini Getirir.")]
        [SwaggerResponse(StatusCodes.Status200OK, "Tur Filtrelesine Göre Grup Kodları Bilgileri Getirildi.")]
        [SwaggerResponse(StatusCodes.Status400BadRequest, "Geçersiz istek.")]
        public async Task<IActionResult> GetGroupCodes([FromQuery] GetGroupCodesRequest getGroupCodesRequest)
        {
            Response<GetGroupCodesResponse> response = await _mediator.Send(getGroupCodesRequest);
            return Ok(response);
        }

        /// <summary>
        /// Takes no input; a fresh empty GetCompanyRequest is built on every call, so only the
        /// handler decides what data comes back.
        /// </summary>
        [HttpGet]
        [SwaggerOperation(Summary = "Sirket Bilgilerini Getir", Description = "Sirket Bilgilerini Getirir.")]
        [SwaggerResponse(StatusCodes.Status200OK, "Sirket Bilgileri Getirildi.")]
        [SwaggerResponse(StatusCodes.Status400BadRequest, "Geçersiz istek.")]
        public async Task<IActionResult> GetCompany()
        {
            Response<GetCompanyResponse> response = await _mediator.Send(new GetCompanyRequest());
            return Ok(response);
        }

        /// <summary>
        /// Like GetCompany, this action sends a new parameterless request each time, so the client
        /// supplies no filters.
        /// </summary>
        [HttpGet]
        [SwaggerOperation(Summary = "Özel Parametre Bilgilerini Getir", Description = "Özel Parametre Bilgilerini Getirir.")]
        [SwaggerResponse(StatusCodes.Status200OK, "Özel Parametre Bilgileri Getirildi.")]
        [SwaggerResponse(StatusCodes.Status400BadRequest, "Geçersiz istek.")]
        public async Task<IActionResult> GetSpecialParameter()
        {
            Response<GetSpecialParameterResponse> response = await _mediator.Send(new GetSpecialParameterRequest());
            return Ok(response);
        }

        /// <summary>
        /// Module and id filters come from the query string, and the document list or lookup is
        /// left entirely to the handler.
        /// </summary>
        [HttpGet]
        [SwaggerOperation(Summary = "Belgeleri Getir", Description = "Modul ve Id ye göre Belgeleri Getirir.")]
        [SwaggerResponse(StatusCodes.Status200OK, "Modul ve Id ye göre Belgeler Getirildi.")]
        [SwaggerResponse(StatusCodes.Status400BadRequest, "Geçersiz istek.")]
        public async Task<IActionResult> GetByDocuments([FromQuery] GetByDocumentsRequest getByDocumentsRequest)
        {
            Response<GetByDocumentsResponse> response = await _mediator.Send(getByDocumentsRequest);
            return Ok(response);
        }

        /// <summary>
        /// No binding attribute is given, but [ApiController] binds this complex parameter from the
        /// JSON body, the same as the explicit [FromBody] on CreateDocuments.
        /// </summary>
        [HttpPost]
        [SwaggerOperation(Summary = "Yeni Grup Kodu oluştur", Description = "Yeni bir Grup Kodu oluşturmak için gerekli bilgileri giriniz.")]
        [SwaggerResponse(StatusCodes.Status200OK, "Grup Kodu başarıyla oluşturuldu.")]
        [SwaggerResponse(StatusCodes.Status400BadRequest, "Geçersiz istek.")]
        public async Task<IActionResult> CreateGroupCodes(CreateGroupCodesRequest createGroupCodesRequest)
        {
            Response<CreateGroupCodesResponse> response = await _mediator.Send(createGroupCodesRequest);
            return Ok(response);
        }

        /// <summary>
        /// Like DeleteDocuments, this DELETE binds its request from the body by inference, not from
        /// the query string.
        /// </summary>
        [HttpDelete]
        [SwaggerOperation(Summary = "Grup Kodu silinir", Description = "Bir Grup Kodu silmek için gerekli bilgileri giriniz.")]
        [SwaggerResponse(StatusCodes.Status200OK, "Grup Kodu başarıyla silindi.")]
        [SwaggerResponse(StatusCodes.Status400BadRequest, "Geçersiz istek.")]
        public async Task<IActionResult> DeleteGroupCodes(DeleteGroupCodesRequest deleteGroupCodesRequest)
        {
            Response<DeleteGroupCodesResponse> response = await _mediator.Send(deleteGroupCodesRequest);
            return Ok(response);
        }

        /// <summary>
        /// The existence check returns 200 whether or not the code exists; the answer is carried
        /// inside GroupCodesControlResponse.
        /// </summary>
        [HttpGet]
        [SwaggerOperation(Summary = "Grup Kodu Var mı - Yok Mu Kontrolü", Description = "Tur ve Grup Koduna göre Grup Kodu Var mı - Yok Mu Kontrolü")]
        [SwaggerResponse(StatusCodes.Status200OK, "Tur ve Grup Koduna göre Grup Kodu Var mı - Yok Mu Kontrolü Yapıldı")]
        [SwaggerResponse(StatusCodes.Status400BadRequest, "Geçersiz istek.")]
        public async Task<IActionResult> GetGroupCodesControl([FromQuery] GroupCodesControlRequest groupCodesControlRequest)
        {
            Response<GroupCodesControlResponse> response = await _mediator.Send(groupCodesControlRequest);
            return Ok(response);
        }

        /// <summary>
        /// This action sits in the General controller but dispatches a Salesman feature request
        /// through the same sender.
        /// </summary>
        [HttpPost]
        [SwaggerOperation(Summary = "Yeni Plasiyer oluşturur", Description = "Yeni bir Plasiyer oluşturmak için gerekli bilgileri giriniz.")]
        [SwaggerResponse(StatusCodes.Status200OK, "Plasiyer başarıyla oluşturuldu.")]
        [SwaggerResponse(StatusCodes.Status400BadRequest, "Geçersiz istek.")]
        public async Task<IActionResult> CreateSalesman([FromBody] CreateSalesmanRequest createSalesmanRequest)
        {
            Response<CreateSalesmanResponse> response = await _mediator.Send(createSalesmanRequest);
            return Ok(response);
        }

        /// <summary>
        /// The salesman delete request is inferred to come from the JSON body, matching the other
        /// DELETE actions in this controller.
        /// </summary>
        [HttpDelete]
        [SwaggerOperation(Summary = "Plasiyer silinir", Description = "Bir Plasiyer silmek için gerekli bilgileri giriniz.")]
        [SwaggerResponse(StatusCodes.Status200OK, "Plasiyer başarıyla silindi.")]
        [SwaggerResponse(StatusCodes.Status400BadRequest, "Geçersiz istek.")]
        public async Task<IActionResult> DeleteSalesman(DeleteSalesmanRequest deleteSalesmanRequest)
        {
            Response<DeleteSalesmanResponse> response = await _mediator.Send(deleteSalesmanRequest);
            return Ok(response);
        }

        /// <summary>
        /// Settings filters bind from the query string; GeneralSettingsResponse is returned without
        /// changes.
        /// </summary>
        [HttpGet]
        [SwaggerOperation(Summary = "Genel Ayarları Getirme", Description = "Genel Ayarları Getirir")]
        [SwaggerResponse(StatusCodes.Status200OK, "Genel Ayarları Getirdi")]
        [SwaggerResponse(StatusCodes.Status400BadRequest, "Geçersiz istek.")]

        public async Task<IActionResult> GetGeneralSettings([FromQuery] GeneralSettingsRequest generalSettingsRequest)
        {
            Response<GeneralSettingsResponse> response = await _mediator.Send(generalSettingsRequest);
            return Ok(response);
        }

        /// <summary>
        /// Saving posts the full settings request in the body, and a 200 only means the handler
        /// returned; the saved result is reported inside
        /// Response&lt;GeneralSettingsSaveResponse&gt;.
        /// </summary>
        [HttpPost]
        [SwaggerOperation(Summary = "Genel Ayarları Kaydetme", Description = "Genel Ayarları Kaydettirir")]
        [SwaggerResponse(StatusCodes.Status200OK, "Genel Ayarları Kayıt Oldu")]
        [SwaggerResponse(StatusCodes.Status400BadRequest, "Geçersiz istek.")]

        public async Task<IActionResult> SaveGeneralSettings([FromBody] GeneralSettingsSaveRequest generalSettingsSaveRequest)
        {
            Response<GeneralSettingsSaveResponse> response = await _mediator.Send(generalSettingsSaveRequest);
            return Ok(response);
        }
    }
}
