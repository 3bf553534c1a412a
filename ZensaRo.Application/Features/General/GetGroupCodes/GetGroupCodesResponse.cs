/*
 * Wraps the group-code DTOs that the list handler returns under Data.
 */
using ZensaRo.Application.Models.General.Dtos;
using System.Collections.Generic;

namespace ZensaRo.Application.Features.General.GetGroupCodes;

public class GetGroupCodesResponse
{
    public List<GroupCodesDto> Data { get; set; }
}
