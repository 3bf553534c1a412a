/*
 * Declares an authorized controller, routed by its class name and producing JSON, that keeps an
 * injected MediatR sender.
 */
using MediatR;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace ZensaRo.Api.Controllers
{
    [ApiController]
    [Route("[controller]")]
    [Produces("application/json")]
    [Authorize]
    public class AccountController(ISender sender) : BaseController
    {
        private readonly ISender _sender = sender;
    }
}
