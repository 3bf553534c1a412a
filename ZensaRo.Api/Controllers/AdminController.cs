/*
 * Exposes admin-only endpoints that read and change the admin password by sending requests through
 * MediatR and returning each handler's result as 200 OK. Access requires the AdminOnly
 * authorization policy, and routes take the form api/Admin/{action}.
 */
using ZensaRo.Application.Features.Admin.ChangeAdminPassword;
using ZensaRo.Application.Features.Admin.GetAdminPassword;
using MediatR;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Swashbuckle.AspNetCore.Annotations;

namespace ZensaRo.Api.Controllers;

[ApiController]
[Authorize(Policy = "AdminOnly")]
[Route("api/[controller]/[action]")]
[Produces("application/json")]
[SwaggerTag("Admin işlemleri (yalnızca admin). Admin şifresi değiştirme.")]
public class AdminController(ISender sender) : BaseController
{
    private ISender _sender = sender;

    [HttpGet]
    [SwaggerOperation(
        Summary = "Admin Şifresini Getir",
        Description = "Mevcut admin şifresini getirir.")]
    public async Task<IActionResult> GetAdminPassword()
    {
        // The request carries no input, so the whole response comes from its handler.
        var response = await _sender.Send(new GetAdminPasswordRequest());
        return Ok(response);
    }

    [HttpPost]
    [SwaggerOperation(
        Summary = "Admin Şifresini Değiştir",
        Description = "Admin kullanıcısının şifresini günceller.")]
    public async Task<IActionResult> ChangeAdminPassword(ChangeAdminPasswordRequest request)
    {
        // The bound request is dispatched unchanged, with no checks in this method.
        var response = await _sender.Send(request);
        return Ok(response);
    }
}
