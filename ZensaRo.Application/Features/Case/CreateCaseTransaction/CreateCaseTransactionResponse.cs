/*
 * Id and reference number returned after a cash movement is saved.
 */
namespace ZensaRo.Application.Features.Case.CreateCaseTransaction
{
    public class CreateCaseTransactionResponse
    {
        public int Id { get; set; }

        public string RefNo { get; set; }
    }
}
