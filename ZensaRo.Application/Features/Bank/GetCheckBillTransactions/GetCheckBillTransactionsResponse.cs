/*
 * Result of the transaction history query: one flat list of CheckNoteTransactionsV2 rows.
 */
using ZensaRo.Application.Models.Case.Dtos;

namespace ZensaRo.Application.Features.Bank.GetCheckBillTransactions
{
    public class GetCheckBillTransactionsResponse
    {
        public List<CheckNoteTransactionsV2>? checkBillTransactionDtos { get; set; }
    }
}
