/*
 * Result of a transfer, carrying the transaction ID echoed from the request.
 */
namespace ZensaRo.Application.Features.Customer.CreateCustomerTransaction
{
    public class CreateCustomerTransactionResponse
    {
        public int CustomerTransactionID { get; set; }
    }
}
