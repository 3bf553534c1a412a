/*
 * Wraps the transfer rows returned for the requested day.
 */
using ZensaRo.Application.Models.Case.Dtos;

namespace ZensaRo.Application.Features.Case.GetCaseTransferMovements;

public class GetCaseTransferMovementsResponse
{
    public List<CaseTransferMovementsDto> Data { get; set; }
}
