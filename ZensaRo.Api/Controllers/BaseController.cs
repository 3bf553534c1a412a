/*
 * Empty shared base for API controllers, deriving from ControllerBase without view support.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using System.Security.Claims;

namespace ZensaRo.Api.Controllers
{
    public class BaseController:ControllerBase
    {
    }
}
