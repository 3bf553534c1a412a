/*
 * Reply to a cheque operation: the saved, deleted or echoed record ID and a user-facing message.
 */
namespace ZensaRo.Application.Features.Bank.CheckBillProcess
{
    public class CheckBillProcessResponse
    {
        public int CheckBillId { get; set; }
        public string Message { get; set; }
    }
}
