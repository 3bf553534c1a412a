/*
 * Holds the list of special-parameter DTOs that a response returns under Data.
 */
using ZensaRo.Application.Models.General.Dtos;
namespace ZensaRo.Application.Features.General.GetSpecialParameter;

public class GetSpecialParameterResponse
{
    public List<SpecialParameterDto> Data { get; set; }
}
