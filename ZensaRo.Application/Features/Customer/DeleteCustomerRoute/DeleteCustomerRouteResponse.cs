/*
 * Result of a route delete: a message and a success flag, with no ID.
 */
namespace ZensaRo.Application.Features.Customer.DeleteCustomerRoute;

public class DeleteCustomerRouteResponse
{
    public string? Message
    {
        get;
        set;
    }

    public bool? IsSuccess
    {
        get;
        set;
    }
}
