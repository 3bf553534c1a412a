/*
 * Exposes two GET actions for MobilRaporlama users. Each binds query-string parameters into a
 * request object and hands it to MediatR's ISender, which runs the handler for that request type.
 * The controller keeps no state beyond the injected sender and does no validation itself. The
 * response's Success flag alone picks 200 or 400, and the same body is returned either way.
 */
using ZensaRo.Application.Features.Dashboard.Balances;
using ZensaRo.Application.Features.Dashboard.Summary;
using MediatR;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Swashbuckle.AspNetCore.Annotations;

namespace ZensaRo.Api.Controllers;

/// <summary>
/// The [action] route token makes each method name part of its URL, so renaming an action changes
/// its endpoint.
/// </summary>
[ApiController]
[Authorize(Roles = "MobilRaporlama")]
[Route("api/[controller]/[action]")]
[Produces("application/json")]
[SwaggerTag("Dashboard")]
public class DashboardController : BaseController
{
    private readonly ISender _sender;

    public DashboardController(ISender sender)
    {
        _sender = sender;
    }

    // ============================================================
    // SUMMARY - Mobil Raporlama Dashboard Özeti
    // Tarih/saat aralığında toplam kartlar + tahsilat detayı döner.
    // GET api/Dashboard/Summary
    // ============================================================
    [HttpGet]
    [SwaggerOperation(Summary = "Dashboard özeti", Description = "Dashboard için tarih/saat aralığında toplam kartlar ve tahsilat detayı döner. Tarih: dd.MM.yyyy veya yyyy-MM-dd. Opsiyonel StartTime/EndTime (örn: 08:00 veya 08:00:00).")]
    [SwaggerResponse(200, "Başarılı.")]
    [SwaggerResponse(400, "Geçersiz istek.")]
    public async Task<IActionResult> Summary([FromQuery] DashboardSummaryRequest request)
    {
        // The handler is chosen by the request's type; this action only forwards the request and
        // maps the result.
        var response = await _sender.Send(request);
        return response.Success ? Ok(response) : BadRequest(response);
    }

    // ============================================================
    // BALANCES - Mobil Raporlama Dashboard Bakiyeler
    // Tarih aralığı olmadan anlık bakiyeleri döner.
    // GET api/Dashboard/Balances
    // ============================================================
    [HttpGet]
    [SwaggerOperation(Summary = "Dashboard bakiye", Description = "Tarih aralığı olmadan kasa bakiyesi, banka bakiyesi, borçlu toplam bakiyesi, stok envanter toplamı ve portföy çek/senet toplam değeri döner. Hesaplama Tipi: query param olarak gönderilebilir (varsayılan SonAlis).")]
    [SwaggerResponse(200, "Başarılı.")]
    public async Task<IActionResult> Balances([FromQuery] DashboardBalancesRequest request)
    {
        var response = await _sender.Send(request);
        // Only a 200 is documented for Balances, yet an unsuccessful response still comes back as
        // 400 with its body.
        return response.Success ? Ok(response) : BadRequest(response);
    }
}
