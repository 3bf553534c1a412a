/*
 * Holds the mapped notes; Data is null until the handler assigns it.
 */
using ZensaRo.Application.Models.Customer.Dtos;

namespace ZensaRo.Application.Features.Customer.GetCustomerNotes
{
    public class GetCustomerNotesResponse
    {
        public List<CustomerNotesDto> Data { get; set; }
    }
}
