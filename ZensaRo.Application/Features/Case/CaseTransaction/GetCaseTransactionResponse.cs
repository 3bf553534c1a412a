/*
 * Wraps the mapped cash movement rows returned to the caller.
 */
using ZensaRo.Application.Models.Case.Dtos;

namespace ZensaRo.Application.Features.Case.CaseTransaction;

public class GetCaseTransactionResponse
{
    public List<GetCaseTransactionDto> Data { get; set; }
}
