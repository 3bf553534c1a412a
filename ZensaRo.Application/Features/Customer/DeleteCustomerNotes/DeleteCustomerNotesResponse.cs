/*
 * Result of a note delete, holding the requested ID, a message and the success flag.
 */
namespace ZensaRo.Application.Features.Customer.DeleteCustomerNotes;

public class DeleteCustomerNotesResponse
{
    public int CustomerNotesID { get; set; }
    public string Message { get; set; }
    public bool? IsSuccess { get; set; } = null!;
}
