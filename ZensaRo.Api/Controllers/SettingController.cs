/*
 * Serves the general-settings endpoints under api/Setting/{action}. Two GET actions read receipt
 * statuses and appointment-receipt statuses using filters bound from the query string. A third GET
 * reads the e-document integration settings, and a POST saves them from a JSON body. Each action
 * sends its request object through the injected ISender and returns the handler's Response wrapper
 * with status 200. The read and save endpoints are separate calls, so they need no particular call
 * order.
 */
using ZensaRo.Application.Features.Settings.GetReceiptStatuses;
using ZensaRo.Application.Features.Settings.GetAppointmentReceipt;
using ZensaRo.Application.Features.Settings.EDocumentIntegrationSettings;
using ZensaRo.Application.Models;
using MediatR;
using Microsoft.AspNetCore.Mvc;
using Swashbuckle.AspNetCore.Annotations;

namespace ZensaRo.Api.Controllers;

[ApiController]
[Route("api/[controller]/[action]")]
[Produces("application/json")]
[SwaggerTag("Genel Ayarlar modülü ile ilgili işlemleri içerir.")]
public class SettingController : BaseController
{
    /// <summary>
    /// Every action dispatches through this single injected sender.
    /// </summary>
    private readonly ISender _sender;
    public SettingController(ISender sender)
    {
        _sender = sender;
    }
    [HttpGet]
    [SwaggerOperation(
        Summary = "Fis Durumlarini Bilgilerini Getir",
        Description = "Fis Durumlarini Kayıtlarını Getirir."
    )]
    [SwaggerResponse(200, "Fis Durumlarini Kayıtları Getirildi.")]
    [SwaggerResponse(400, "Geçersiz istek.")]
    public async Task<IActionResult> GetReceiptStatuses([FromQuery] GetReceiptStatusesRequest getReceiptStatusesRequest)
    {
        // The query-bound request goes to its handler unchanged, since the controller adds no
        // checks of its own.
        Response<GetReceiptStatusesResponse> response = await _sender.Send(getReceiptStatusesRequest);
        return Ok(response);
    }
    [HttpGet]
    [SwaggerOperation(
        Summary = "Randevu Fis Durumulari Bilgilerini Getir",
        Description = "Randevu Fis Durumulari Kayıtlarını Getirir."
    )]
    [SwaggerResponse(200, "Randevu Fis Durumulari Kayıtları Getirildi.")]
    [SwaggerResponse(400, "Geçersiz istek.")]
    public async Task<IActionResult> GetAppointmentReceipt([FromQuery] GetAppointmentReceiptRequest getAppointmentReceiptRequest)
    {
        // The 200 status comes from Ok, whatever outcome the Response wrapper reports.
        Response<GetAppointmentReceiptResponse> response = await _sender.Send(getAppointmentReceiptRequest);
        return Ok(response);
    }

    [HttpGet]
    [SwaggerOperation(
        Summary = "E-Donusum Ayarlarini Getir",
        Description = "EDM entegrasyonu icin E-Document Integration ayarlarini bagimsiz olarak getirir."
    )]
    [SwaggerResponse(200, "E-Document Integration ayarlari getirildi.")]
    [SwaggerResponse(400, "Gecersiz istek.")]
    public async Task<IActionResult> GetEDocumentIntegrationSettings()
    {
        // The endpoint takes no input, so a new empty request is built per call and the handler
        // decides what to load.
        Response<EDocumentIntegrationSettingsGetResponse> response =
            await _sender.Send(new EDocumentIntegrationSettingsGetRequest());
        return Ok(response);
    }

    [HttpPost]
    [SwaggerOperation(
        Summary = "E-Donusum Ayarlarini Kaydet",
        Description = "WinForms E-Donusum ekranindaki parametreleri kaydeder (entegrator, kimlik, seri, taslak filtre ve checkbox). Endpoint/secret INI'den otomatik yazilmaz."
    )]
    [SwaggerResponse(200, "E-Document Integration ayarlari kaydedildi.")]
    [SwaggerResponse(400, "Gecersiz istek.")]
    public async Task<IActionResult> SaveEDocumentIntegrationSettings(
        [FromBody] EDocumentIntegrationSettingsSaveRequest request)
    {
        // The body-bound request is forwarded as received, and the handler's save response is
        // returned inside a 200 result.
        Response<EDocumentIntegrationSettingsSaveResponse> response = await _sender.Send(request);
        return Ok(response);
    }
}
