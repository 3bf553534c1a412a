/*
 * Serves one GET endpoint that binds query-string values into a GetLanguageRequest, passes it
 * through MediatR's ISender to its handler and returns the handler's result as a 200 JSON
 * response.
 */
using ZensaRo.Application.Features.Language.GetLanguage;
using MediatR;
using Microsoft.AspNetCore.Http.HttpResults;
using Microsoft.AspNetCore.Mvc;
using Microsoft.FeatureManagement;
using Swashbuckle.AspNetCore.Annotations;
using System.Threading.Tasks;
namespace ZensaRo.Api.Controllers
{
    [ApiController]
    [Route("api/[controller]/[action]")]
    [Produces("application/json")]
    [SwaggerTag("Dil modülü ile ilgili işlemleri içerir.")]
    public class LanguageController:BaseController
    {
        /// <summary>
        /// Assigned once by the constructor from dependency injection and used by every request.
        /// </summary>
        ISender _sender;
        public LanguageController(ISender sender)
        {
            _sender = sender;
        }
        [HttpGet]
        [SwaggerOperation(
            Summary = "Dil Bilgilerini Getir",
            Description = "Dil Kayıtlarını Getirir."
        )]
        [SwaggerResponse(200, "Dil Kayıtları Getirildi.")]
        [SwaggerResponse(400, "Geçersiz istek.")]
        public async Task<IActionResult> GetCase(
            [FromQuery] GetLanguageRequest getLanguageRequest)
        {
            // The action name fixes the route as api/Language/GetCase; Send dispatches to the
            // handler registered for GetLanguageRequest.
            var result = await _sender.Send(getLanguageRequest);
            return Ok(result);
        }




    }
}
