/*
 * Result of the V2 transaction delete, echoing the requested ID with a message and the success
 * flag.
 */
namespace ZensaRo.Application.Features.Customer.DeleteCustomerTransactionV2;

public class DeleteCustomerTransactionV2Response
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
