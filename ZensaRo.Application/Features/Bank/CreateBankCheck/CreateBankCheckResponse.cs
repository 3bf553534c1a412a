/*
 * Result of saving a cheque definition, with its id and status.
 */
namespace ZensaRo.Application.Features.Bank.CreateBankCheck;
public class CreateBankCheckResponse
{
    public long? BankCheckId { get; set; }
    public string Message { get; set; }
    public bool? IsSuccess { get; set; }
}
