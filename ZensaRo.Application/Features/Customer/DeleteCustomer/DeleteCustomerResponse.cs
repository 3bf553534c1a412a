/*
 * Result of a customer delete: the deleted ID, a message, and the success flag from the database
 * call.
 */
namespace ZensaRo.Application.Features.Customer.DeleteCustomer;

public class DeleteCustomerResponse
{
    public int CustomerId
    {
        get;
        set;
    }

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
