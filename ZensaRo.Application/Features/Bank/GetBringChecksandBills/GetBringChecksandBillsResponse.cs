/*
 * Result of the check-and-bill lookup: the header DTOs and their transaction DTOs, held as two
 * flat lists.
 */
using ZensaRo.Application.Models.Case.Dtos;

namespace ZensaRo.Application.Features.Bank.GetBringChecksandBills
{
    public class GetBringChecksandBillsResponse
    {

        public List<CheckBillDto>? checkBillDtos { get; set; }
        public List<CheckBillTransactionDto>? checkBillTransactionDtos { get; set; }
    }
}
