/*
 * Result of a bank account delete, holding the requested ID, a message and the procedure's success
 * flag.
 */
namespace ZensaRo.Application.Features.Customer.DeleteCustomerBankAccounts;

public class DeleteCustomerBankAccountsResponse
{
    public int CustomerBankAccountsId { get; set; }
    public string Message { get; set; }
    public bool? IsSuccess { get; set; } = null!;
}
