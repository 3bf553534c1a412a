/*
 * Holds the mapped custom field values; Data is null until the handler assigns it.
 */
using ZensaRo.Application.Models.Customer.Dtos;

namespace ZensaRo.Application.Features.Customer.GetCustomerPrivateFieldInformation
{
    public class GetCustomerPrivateFieldInformationResponse
    {
        public List<CustomerPrivateFieldInformationDto> Data { get; set; }
    }
}
