/*
 * Carries the saved customer's id back from the create handler.
 */
namespace ZensaRo.Application.Features.Customer.CreateCustomer
{
    public class CreateCustomerResponse
    {
        public int CustomerId { get; set; }   // SQL’den dönen ID
    }
}
