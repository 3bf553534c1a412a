/*
 * Exposes two GET endpoints under api/Salesman/{action} that forward salesman queries to MediatR
 * and return the handler's result with status 200. GetSalesmanControl binds its filter from the
 * query string and sends it unchanged. GetSalesman sends a fresh empty request on each call. The
 * only shared state is the injected ISender.
 */
using ZensaRo.Application.Features.Salesman.GetSalesman;
using ZensaRo.Application.Features.Salesman.SalesmanControl;
using ZensaRo.Application.Models;
using MediatR;
using Microsoft.AspNetCore.Mvc;
using Swashbuckle.AspNetCore.Annotations;

namespace ZensaRo.Api.Controllers;

[ApiController]
[Route("api/[controller]/[action]")]
[Produces("application/json")]
[SwaggerTag("Plasiyer modülü ile ilgili işlemleri içerir.")]
public class SalesmanController : BaseController
{
    /// <summary>
    /// Set once by dependency injection, so the controller keeps no per-request state.
    /// </summary>
    private readonly ISender _sender;

    public SalesmanController(ISender sender)
    {
        _sender = sender;
    }

    [HttpGet]
    [SwaggerOperation(
        Summary = "Plasiyer Bilgilerini Kontol Eder",
        Description = "Id veya Plasiyer Kod Filtrelesine Göre Plasiyer Kayıtlarını Kontrol Eder."
    )]
    [SwaggerResponse(200, "Id veya Plasiyer Kod Filtrelesine Göre Plasiyer Kayıtlarını Kontrol Edildi.")]
    [SwaggerResponse(400, "Geçersiz istek.")]
    public async Task<IActionResult> GetSalesmanControl([FromQuery] GetSalesmanControlRequest getSalesmanControlRequest)
    {
        // Ok wraps whatever Response the handler builds without inspecting it.
        Response<GetSalesmanControlResponse> response = await _sender.Send(getSalesmanControlRequest);
        return Ok(response);
    }

    [HttpGet]
    [SwaggerOperation(
        Summary = "Plasiyer Bilgilerini Getir",
        Description = "Plasiyer Kayıtlarını Getirir."
    )]
    [SwaggerResponse(200, "Plasiyer Kayıtları Getirildi.")]
    [SwaggerResponse(400, "Geçersiz istek.")]
    public async Task<IActionResult> GetSalesman()
    {
        Response<GetSalesmanResponse> response = await _sender.Send(new GetSalesmanRequest());
        return Ok(response);
    }
}
