/*
 * Result of saving a payment note: the integer ID the procedure returned.
 */
namespace ZensaRo.Application.Features.Customer.CreateCustomerPaymentNote
{
    public class CreateCustomerPaymentNoteResponse
    {
        public int CustomerPaymentNoteID { get; set; }
    }
}
