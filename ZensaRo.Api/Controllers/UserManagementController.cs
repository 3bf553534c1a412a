/*
 * Gives administrators account maintenance over HTTP: listing, viewing, creating, updating and
 * deleting users. Each is a one-line action that builds or forwards a MediatR request, awaits
 * ISender.Send and returns the handler's result with Ok. The class-level AdminOnly policy covers
 * every action, so callers who fail it are rejected before any handler runs. Routes follow the
 * controller and action names, for example GET api/UserManagement/GetUser?id=5 or DELETE
 * api/UserManagement/DeleteUser?id=5, with ids read from the query string. Create and update take
 * their requests from the JSON body, which ApiController infers for complex parameters.
 */
using ZensaRo.Application.Features.User.CreateUser;
using ZensaRo.Application.Features.User.DeleteUser;
using ZensaRo.Application.Features.User.GetUser;
using ZensaRo.Application.Features.User.GetUserList;
using ZensaRo.Application.Features.User.UpdateUser;
using MediatR;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Swashbuckle.AspNetCore.Annotations;
using System.Threading.Tasks;

namespace ZensaRo.Api.Controllers;

/// <summary>
/// Kullanıcı kayıtları (yalnızca admin). Kullanıcı ekleme/güncelleme/silme.
/// </summary>
[ApiController]
[Authorize(Policy = "AdminOnly")]
[Route("api/[controller]/[action]")]
[Produces("application/json")]
[SwaggerTag("Kullanıcı kayıtları (yalnızca admin). Kullanıcı ekleme/güncelleme/silme.")]
public class UserManagementController : BaseController
{
    /// <summary>
    /// The mediator is injected once per controller instance and used by all five actions, and it
    /// is the only state kept.
    /// </summary>
    private ISender _sender;
    /// <summary>
    /// No action validates its input itself, so ids and request objects go to the sender exactly as
    /// they were bound.
    /// </summary>
    public UserManagementController(ISender sender) { _sender = sender; }

    /// <summary>
    /// Kullanıcı listesini getirir ('admin' hariç).
    /// </summary>
    [HttpGet]
    [SwaggerOperation(Summary = "Kullanıcıları Getir", Description = "'admin' hariç tüm kullanıcıları listeler.")]
    public async Task<IActionResult> GetUserList()
        => Ok(await _sender.Send(new GetUserListRequest()));

    /// <summary>
    /// Tek kullanıcının detayını getirir.
    /// </summary>
    [HttpGet]
    [SwaggerOperation(Summary = "Kullanıcı Detayını Getir", Description = "Verilen ID'ye göre kullanıcı detayını getirir.")]
    public async Task<IActionResult> GetUser([FromQuery] int id)
        => Ok(await _sender.Send(new GetUserRequest(id)));

    /// <summary>
    /// Yeni kullanıcı ekler.
    /// </summary>
    [HttpPost]
    [SwaggerOperation(Summary = "Kullanıcı Ekle", Description = "Yeni kullanıcı ekler.")]
    public async Task<IActionResult> CreateUser(CreateUserRequest request)
        => Ok(await _sender.Send(request));

    /// <summary>
    /// Kullanıcı bilgilerini günceller.
    /// </summary>
    [HttpPut]
    [SwaggerOperation(Summary = "Kullanıcı Güncelle", Description = "Mevcut kullanıcıyı günceller.")]
    public async Task<IActionResult> UpdateUser(UpdateUserRequest request)
        => Ok(await _sender.Send(request));

    /// <summary>
    /// Kullanıcıyı ve yetkilerini siler.
    /// </summary>
    [HttpDelete]
    [SwaggerOperation(Summary = "Kullanıcı Sil", Description = "Kullanıcıyı ve yetkilerini siler.")]
    public async Task<IActionResult> DeleteUser([FromQuery] int id)
        => Ok(await _sender.Send(new DeleteUserRequest(id)));
}
