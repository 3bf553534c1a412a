/*
 * Result of a guarantor delete: the requested ID, a message, and the success flag.
 */
namespace ZensaRo.Application.Features.Customer.DeleteCustomerGuarantorDelete;

public class DeleteCustomerGuarantorResponse
{
    public int CustomerGuarantorID { get; set; }
    public string Message { get; set; }
    public bool? IsSuccess { get; set; } = null!;
}
