/*
 * Wraps the list of cash desks returned to the caller.
 */
using ZensaRo.Application.Models.Case.Dtos;

namespace ZensaRo.Application.Features.Case.GetCase;

public class GetCaseResponse
{
    public List<CaseDto> Data { get; set; }
}
