/*
 * Wraps the required-field DTOs that the handler returns under Data.
 */
using ZensaRo.Application.Models.General.Dtos;
using System.Collections.Generic;

namespace ZensaRo.Application.Features.General.GetRequiredFields;

public class GetRequiredFieldsResponse
{
    public List<RequiredFieldsDto> Data { get; set; }
}
