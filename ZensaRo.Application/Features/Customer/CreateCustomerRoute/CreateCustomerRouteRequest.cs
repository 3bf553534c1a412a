/*
 * MediatR request holding the route entries to save. The list starts empty, so a body without
 * RouteLists saves nothing and returns an empty ID list.
 */
using ZensaRo.Application.Models.Currency.Dtos;
using MediatR;
using Swashbuckle.AspNetCore.Annotations;

namespace ZensaRo.Application.Features.Customer.CreateCustomerRoute
{
    public class CreateCustomerRouteRequest : IRequest<Models.Response<CreateCustomerRouteResponse>>
    {
        [SwaggerSchema("Cari Rota Listesi", Nullable = false)]
        public List<RouteList> RouteLists { get; set; } = new List<RouteList>();
    }
}
