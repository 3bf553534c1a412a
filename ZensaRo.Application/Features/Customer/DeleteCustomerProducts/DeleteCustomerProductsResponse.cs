/*
 * Result of a customer-products delete, echoing the requested ID together with a message and the
 * database success flag.
 */
namespace ZensaRo.Application.Features.Customer.DeleteCustomerProducts;

public class DeleteCustomerProductsResponse
{
    public int CustomerProductsID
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
