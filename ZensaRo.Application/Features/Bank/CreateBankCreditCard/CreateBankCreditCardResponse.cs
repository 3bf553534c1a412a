/*
 * Result of saving a bank credit card, with the echoed id and status.
 */
namespace ZensaRo.Application.Features.Bank.CreateBankCreditCard;
public class CreateBankCreditCardResponse
{
    public long? BankCreditCardId { get; set; }
    public string Message { get; set; }
    public bool? IsSuccess { get; set; }
}
