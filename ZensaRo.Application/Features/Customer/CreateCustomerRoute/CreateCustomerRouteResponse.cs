/*
 * Result of a route save: one ID per saved entry, in request order.
 */
namespace ZensaRo.Application.Features.Customer.CreateCustomerRoute
{
    public class CreateCustomerRouteResponse
    {
        public List<int> CustomerRouteId { get; set; }
    }
}
