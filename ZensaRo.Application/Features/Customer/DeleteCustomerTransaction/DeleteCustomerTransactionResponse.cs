/*
 * Result of a transaction delete, echoing the request's ID along with a message and the database
 * success flag.
 */
namespace ZensaRo.Application.Features.Customer.DeleteCustomerTransaction;

public class DeleteCustomerTransactionResponse
{
    public int CustomerTransactionID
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
