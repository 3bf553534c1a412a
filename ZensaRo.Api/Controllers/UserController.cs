/*
 * Serves two read-only user listings by sending a new parameterless MediatR request on each call
 * and returning the handler's result as a 200 response. With the action-based route they answer at
 * GET api/User/GetRegisteredUserFat and GET api/User/GetRegisteredUser.
 */
using ZensaRo.Application.Features.User.GetRegisteredUser;
using MediatR;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Swashbuckle.AspNetCore.Annotations;
using System.Threading.Tasks;

namespace ZensaRo.Api.Controllers;

/// <summary>
/// Kayıtlı Kullanıcı modülü ile ilgili işlemleri içerir.
/// </summary>
[ApiController]
[Route("api/[controller]/[action]")]
[Produces("application/json")]
[SwaggerTag("Kayıtlı Kullanıcı modülü ile ilgili işlemleri içerir.")]
public class UserController : BaseController
{
    /// <summary>
    /// The mediator is injected by the container and shared by both actions, and nothing else is
    /// stored.
    /// </summary>
    private ISender _sender;
    public UserController(ISender sender) { _sender = sender; }

    /// <summary>
    /// Kayıtlı Kullanıcı Fat Bilgilerini Getir. Kayıtlı Kullanıcı Fat Kayıtlarını Getirir.
    /// </summary>
    [HttpGet]
    [SwaggerOperation(Summary = "Kayıtlı Kullanıcı Fat Bilgilerini Getir", Description = "Kayıtlı Kullanıcı Fat Kayıtlarını Getirir.")]
    [SwaggerResponse(StatusCodes.Status200OK, "Kayıtlı Kullanıcı Fat Kayıtları Getirildi.")]
    [SwaggerResponse(StatusCodes.Status400BadRequest, "Geçersiz istek.")]
    public async Task<IActionResult> GetRegisteredUserFat()
    {
        // No query or body input is read, so every call asks the handler for the same result set.
        var response = await _sender.Send(new GetRegisteredUserFatRequest());
        return Ok(response);
    }

    /// <summary>
    /// Kayıtlı Kullanıcı Bilgilerini Getir. Kayıtlı Kullanıcı Kayıtlarını Getirir.
    /// </summary>
    [HttpGet]
    [SwaggerOperation(Summary = "Kayıtlı Kullanıcı Bilgilerini Getir", Description = "Kayıtlı Kullanıcı Kayıtlarını Getirir.")]
    [SwaggerResponse(StatusCodes.Status200OK, "Kayıtlı Kullanıcı Kayıtları Getirildi.")]
    [SwaggerResponse(StatusCodes.Status400BadRequest, "Geçersiz istek.")]
    public async Task<IActionResult> GetRegisteredUser()
    {
        // This is dispatched exactly like the Fat variant, but with a different request type, so a
        // different handler produces the response.
        var response = await _sender.Send(new GetRegisteredUserRequest());
        return Ok(response);
    }
}
