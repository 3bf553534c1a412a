/*
 * Exposes a GET endpoint that turns query-string filters into a GetParameterRequest, sends it
 * through MediatR to its handler and returns the handler's output as a 200 JSON response.
 */
using ZensaRo.Application.Features.Parameter;
using MediatR;
using Microsoft.AspNetCore.Http.HttpResults;
using Microsoft.AspNetCore.Mvc;
using Microsoft.FeatureManagement;
using Swashbuckle.AspNetCore.Annotations;
using System.Threading.Tasks;
namespace ZensaRo.Api.Controllers
{
    /// <summary>
    /// Because of [ApiController], a request whose query values fail model validation gets an
    /// automatic 400 before GetParameter runs.
    /// </summary>
    [ApiController]
    [Route("api/[controller]/[action]")]
    [Produces("application/json")]
    [SwaggerTag("Parametre modülü ile ilgili işlemleri içerir.")]
    public class ParameterController:BaseController
    {
        ISender _sender;
        public ParameterController(ISender sender)
        {
            _sender = sender;
        }
        [HttpGet]
        [SwaggerOperation(
            Summary = "Parametre Bilgilerini Getir",
            Description = "Parametre Kayıtlarını Getirir."
        )]
        [SwaggerResponse(200, "Parametre Kayıtları Getirildi.")]
        [SwaggerResponse(400, "Geçersiz istek.")]
        public async Task<IActionResult> GetParameter(
            [FromQuery] GetParameterRequest getParameterRequest)
        {
            // Send resolves the handler registered for GetParameterRequest, and Ok returns its
            // result as the response body.
            var result = await _sender.Send(getParameterRequest);
            return Ok(result);
        }




    }
}
