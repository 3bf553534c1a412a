/*
 * Exposes two test endpoints that do no work of their own: each action obtains a MediatR request,
 * awaits ISender.Send and returns the handler's result in a 200 response. Routes join the
 * controller and action names, giving GET api/Test/GetTest and POST
 * api/Test/CreateCaseTransferMovements.
 */
using ZensaRo.Application.Features.Test.CreateCaseTransferMovements;
using ZensaRo.Application.Features.Test.GetTest;
using MediatR;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Swashbuckle.AspNetCore.Annotations;
using System;
using System.Threading.Tasks;


namespace ZensaRo.Api.Controllers;

/// <summary>
/// Test modülü ile ilgili işlemleri içerir.
/// </summary>
[ApiController]
[Route("api/[controller]/[action]")]
[Produces("application/json")]
[SwaggerTag("Test modülü ile ilgili işlemleri içerir.")]
public class TestController : BaseController
{
    /// <summary>
    /// The mediator is the controller's only state, and every action dispatches through it.
    /// </summary>
    private ISender _sender;
    public TestController(ISender sender) { _sender = sender; }

    /// <summary>
    /// Test Bilgilerini Getir. Test Kayıtlarını Getirir.
    /// </summary>
    [HttpGet]
    [SwaggerOperation(Summary = "Test Bilgilerini Getir", Description = "Test Kayıtlarını Getirir.")]
    [SwaggerResponse(StatusCodes.Status200OK, "Test Kayıtları Getirildi.")]
    [SwaggerResponse(StatusCodes.Status400BadRequest, "Geçersiz istek.")]
    public async Task<IActionResult> GetTest()
    {
        // A new parameterless request is sent on each call, so the handler alone decides which
        // records come back.
        var response = await _sender.Send(new GetTestRequest());
        return Ok(response);
    }

    /// <summary>
    /// Yeni kasa transfer hareketi oluşturur.
    /// </summary>
    /// <param name="createCaseTransferMovementsRequest">Kasa transfer hareketi bilgileri</param>
    /// <returns>İşlem sonucu</returns>
    [HttpPost]
    [SwaggerOperation(
        Summary = "Yeni kasa transfer hareketi oluştur",
        Description = "Yeni bir kasa transfer hareketi oluşturmak için gerekli bilgileri giriniz."
    )]
    [SwaggerResponse(StatusCodes.Status200OK, "Kasa transfer hareketi başarıyla oluşturuldu.")]
    [SwaggerResponse(StatusCodes.Status400BadRequest, "Geçersiz istek.")]
    public async Task<IActionResult> CreateCaseTransferMovements([FromBody] CreateCaseTransferMovementsRequest createCaseTransferMovementsRequest)
    {
        // The bound body is forwarded unchanged, and Ok is returned whatever the handler reports,
        // so failures reach the caller only as exceptions from Send.
        var response = await _sender.Send(createCaseTransferMovementsRequest);
        return Ok(response);
    }
}
