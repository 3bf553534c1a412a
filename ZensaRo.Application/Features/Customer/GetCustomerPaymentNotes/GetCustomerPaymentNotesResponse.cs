/*
 * Holds the mapped payment notes; Data is null until the handler assigns it.
 */
using ZensaRo.Application.Models.Customer.Dtos;

namespace ZensaRo.Application.Features.Customer.GetCustomerPaymentNotes
{
    public class GetCustomerPaymentNotesResponse
    {
        public List<CustomerPaymentNoteDto> Data { get; set; }
    }
}
