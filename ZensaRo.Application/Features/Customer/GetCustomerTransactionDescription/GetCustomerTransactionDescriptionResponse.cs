/*
 * Wraps the description list built by the handler; Data is null until the handler assigns it.
 */
using ZensaRo.Application.Models.Customer.Dtos;

namespace ZensaRo.Application.Features.Customer.GetCustomerTransactionDescription
{
    public class GetCustomerTransactionDescriptionResponse
    {
        public List<CustomerTransactionDescription> Data { get; set; }
    }
}
