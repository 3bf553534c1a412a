/*
 * Bank delete result: the request's ID, the procedure's success flag and a confirmation message.
 */
namespace ZensaRo.Application.Features.Bank.DeleteBank
{
    public class DeleteBankResponse
    {
        public int BankId { get; set; }

        public bool? IsSuccess { get; set; }

        public string Message { get; set; }

    }
}
