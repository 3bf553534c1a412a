/*
 * Holds the mapped route rows; Data stays null until assigned.
 */
using ZensaRo.Application.Models.Currency.Dtos;

namespace ZensaRo.Application.Features.Customer.GetCustomerRoute
{
    public class GetCustomerRouteResponse
    {
        public List<RouteList> Data { get; set; }
    }
}
