/*
 * Exposes the authorization features as thin HTTP actions that hand work to MediatR. Each action
 * either takes a request object bound from the JSON body or query string, or builds an empty
 * request. It then sends the request through the injected sender and returns the handler's result
 * as a 200 response without inspecting it. Any other status can only come from the framework or
 * the pipeline, such as model binding or a failed policy check. The last four actions also require
 * the AdminOnly policy, while the first three carry no policy of their own.
 */
using ZensaRo.Application.Features.Authority;
using ZensaRo.Application.Features.Authority.GetAuthorizationModules;
using ZensaRo.Application.Features.Authority.CopyUserAuthorization;
using ZensaRo.Application.Features.Authority.GetModuleLicence;
using ZensaRo.Application.Features.Authority.GetPermissionList;
using ZensaRo.Application.Features.Authority.GetUserAuthorization;
using ZensaRo.Application.Features.Authority.SaveUserAuthorization;
using MediatR;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Swashbuckle.AspNetCore.Annotations;

namespace ZensaRo.Api.Controllers
{
    [ApiController]
    [Route("api/[controller]/[action]")]
    [Produces("application/json")]
    [SwaggerTag("Yetkilendirme modülü ile ilgili işlemleri içerir.")]
    public class AuthorizationController : BaseController
    {
        /// <summary>
        /// Assigned only in the constructor, and every action dispatches through it.
        /// </summary>
        private ISender _sender;

        public AuthorizationController(ISender sender)
        {
            _sender = sender;
        }

        [HttpPost]
        [SwaggerOperation(
        Summary = "Kullanıcı ve Sirket Bazlı Yetkilendirme Bilgilerini Getir",
        Description = "Kullanıcı ve Sirket Bazlı Yetkilendirme Kayıtlarını Getirir."
        )]
        [SwaggerResponse(StatusCodes.Status200OK, "Kullanıcı ve Sirket Bazlı Yetkilendirme Kayıtları Getirildi.")]
        [SwaggerResponse(StatusCodes.Status400BadRequest, "Geçersiz istek.")]
        public async Task<IActionResult> GetAuthorization(GetAuthorizationRequest getAuthorizationRequest)
        {
            // The action is a POST, so [ApiController] binds this complex parameter from the
            // request body and forwards it unchanged.
            var response = await _sender.Send(getAuthorizationRequest);
            return Ok(response);
        }

        [HttpGet]
        [SwaggerOperation(
        Summary = "Kullanıcı ve Sirket Bazlı Yetkilendirme Bilgilerini Getir",
        Description = "Kullanıcı ve Sirket Bazlı Yetkilendirme Kayıtlarını Getirir."
        )]
        [SwaggerResponse(StatusCodes.Status200OK, "Kullanıcı ve Sirket Bazlı Yetkilendirme Kayıtları Getirildi.")]
        [SwaggerResponse(StatusCodes.Status400BadRequest, "Geçersiz istek.")]
        public async Task<IActionResult> GetPermissionList()
        {
            // The request is built with no arguments, so any user or company scoping for this list
            // cannot come from this action's input.
            var response = await _sender.Send(new GetPermissionListRequest());
            return Ok(response);
        }

        [HttpGet]
        [SwaggerOperation(
        Summary = "Kullanıcı ve Sirket Bazlı Modül Yetkilendirme Bilgilerini Getir",
        Description = "Kullanıcı ve Sirket Bazlı Modül Yetkilendirme Kayıtlarını Getirir."
        )]
        [SwaggerResponse(StatusCodes.Status200OK, "Kullanıcı ve Sirket Bazlı Modül Yetkilendirme Kayıtları Getirildi.")]
        [SwaggerResponse(StatusCodes.Status400BadRequest, "Geçersiz istek.")]
        public async Task<IActionResult> GetModuleLicence()
        {
            // Like the permission list, this request is built empty, so the caller supplies
            // nothing that selects which licences are returned.
            var response = await _sender.Send(new GetModuleLicenceRequest());
            return Ok(response);
        }

        [HttpGet]
        [Authorize(Policy = "AdminOnly")]
        [SwaggerOperation(
            Summary = "Yetki Modül Kataloğunu Getir",
            Description = "Yetki ağacında kullanılacak tüm modül anahtarlarını listeler."
        )]
        public async Task<IActionResult> GetAuthorizationModules()
        {
            // The whole module catalog is requested, with no filter taken from the caller.
            var response = await _sender.Send(new GetAuthorizationModulesRequest());
            return Ok(response);
        }

        [HttpGet]
        [Authorize(Policy = "AdminOnly")]
        [SwaggerOperation(
            Summary = "Kullanıcı Yetkilerini Getir",
            Description = "Bir kullanıcının (şirket, şube) bazında tam yetki haritasını getirir."
        )]
        public async Task<IActionResult> GetUserAuthorization(
            [FromQuery] string user,
            [FromQuery] string company,
            [FromQuery] string branch)
        {
            // The three query values are passed positionally in user, company, branch order, so
            // reordering the arguments would query a different scope.
            var response = await _sender.Send(new GetUserAuthorizationRequest(user, company, branch));
            return Ok(response);
        }

        [HttpPost]
        [Authorize(Policy = "AdminOnly")]
        [SwaggerOperation(
            Summary = "Kullanıcı Yetkilerini Kaydet",
            Description = "Bir kullanıcının yetki haritasını kaydeder (upsert)."
        )]
        public async Task<IActionResult> SaveUserAuthorization(SaveUserAuthorizationRequest request)
        {
            // The body is forwarded as is, and the handler decides whether the save inserts or
            // updates.
            var response = await _sender.Send(request);
            return Ok(response);
        }

        [HttpPost]
        [Authorize(Policy = "AdminOnly")]
        [SwaggerOperation(
            Summary = "Kullanıcı Yetkilerini Kopyala",
            Description = "Bir kullanıcının yetkilerini başka bir kullanıcıya kopyalar."
        )]
        public async Task<IActionResult> CopyUserAuthorization(CopyUserAuthorizationRequest request)
        {
            // Which users are the copy's source and target comes entirely from the bound body, and
            // this action checks neither.
            var response = await _sender.Send(request);
            return Ok(response);
        }
    }

}
