/*
 * Handles sign-in and token renewal: POST Authentication/login and POST
 * Authentication/refresh-token each forward their request body to MediatR and return the handler's
 * response as 200 OK. The class has no Authorize attribute, unlike the account and admin
 * controllers. The Swagger annotations document 200 and 400 outcomes.
 */
using ZensaRo.Application.Features.Auth.Login;
using ZensaRo.Application.Features.Auth.RefreshToken;
using MediatR;
using Microsoft.AspNetCore.Mvc;
using Swashbuckle.AspNetCore.Annotations;

namespace ZensaRo.Api.Controllers;

[ApiController]
[Route("[controller]")]
[Produces("application/json")]
[SwaggerTag("Kullanıcı login modülü ile ilgili işlemleri içerir.")]
public class AuthenticationController : BaseController
{
    /// <summary>
    /// Set once in the constructor and never reassigned here.
    /// </summary>
    private ISender _sender;

    public AuthenticationController(ISender sender)
    {
        _sender = sender;
    }

    [HttpPost("login")]
    [SwaggerOperation(Summary = "Kullanıcı girişi yapar, access token ve refresh token üretir.",
        Description = "Kullanıcı girişi yapar, access token ve refresh token üretir.")]
    [SwaggerResponse(200, "Login işlemi başarılı, access token ve refresh token üretildi.")]
    [SwaggerResponse(400, "Geçersiz istek.")]
    public async Task<IActionResult> Login(LoginRequest loginRequest)
    {
        // Credential checks and token creation happen in the handler, and this method only relays
        // its result.
        var response = await _sender.Send(loginRequest);
        return Ok(response);
    }

    [HttpPost("refresh-token")]
    [SwaggerOperation(Summary = "Kullanıcı aktif refresh token ile access token ve refresh token üretir.",
        Description = "Kullanıcı aktif refresh token ile access token ve refresh token üretir.")]
    [SwaggerResponse(200, "Refresh Token işlemi başarılı, access token ve refresh token üretildi.")]
    [SwaggerResponse(400, "Geçersiz istek.")]
    public async Task<IActionResult> RefreshToken(RefreshTokenRequest refreshTokenRequest)
    {
        var response = await _sender.Send(refreshTokenRequest);
        return Ok(response);
    }
}
