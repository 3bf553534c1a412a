/*
 * Carries the Id that the transfer handler copies back from the request.
 */
namespace ZensaRo.Application.Features.Customer.CreateCustomerTransfer
{
    public class CreateCustomerTransferResponse
    {
        public int Id { get; set; }
    }
}
