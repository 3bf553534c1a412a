/*
 * Result of a payment note delete: the requested ID, a message, and the procedure's success flag.
 */
namespace ZensaRo.Application.Features.Customer.DeleteCustomerPaymentNote;

public class DeleteCustomerPaymentNoteResponse
{
    public int CustomerPaymentNoteID { get; set; }
    public string Message { get; set; }
    public bool? IsSuccess { get; set; } = null!;
}
