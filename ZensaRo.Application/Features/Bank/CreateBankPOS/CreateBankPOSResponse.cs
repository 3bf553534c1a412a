/*
 * Result of saving a bank POS definition, with its status message.
 */
namespace ZensaRo.Application.Features.Bank.CreateBankPOS;
public class CreateBankPOSResponse
{
    public long? BankPOSId { get; set; }
    public string Message { get; set; }

    public bool? IsSuccess { get; set; }
}
