/*
 * Result of a company employee delete: the requested ID, a message, and whether the procedure
 * succeeded.
 */
namespace ZensaRo.Application.Features.Customer.DeleteCustomerCompanyEmployees;

public class DeleteCustomerCompanyEmployeesResponse
{
    public int CustomerCompanyEmployeesID { get; set; }
    public string Message { get; set; }
    public bool? IsSuccess { get; set; } = null!;
}
