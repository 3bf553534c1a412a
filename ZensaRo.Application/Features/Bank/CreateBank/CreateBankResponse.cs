/*
 * Result of saving a bank, carrying the id the procedure returned.
 */
namespace ZensaRo.Application.Features.Bank.CreateBank;
public class CreateBankResponse
{
    public long? BankId { get; set; }
    public bool? IsSuccess { get; set; }
    public string Message { get; set; }
}
