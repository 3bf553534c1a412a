/*
 * Holds the mapped permission rows returned for the signed-in user.
 */
using ZensaRo.Application.Models.Authority.Dtos;
using System.Collections.Generic;

namespace ZensaRo.Application.Features.Authority.GetPermissionList;

public class GetPermissionListResponse
{
    public List<AuthorizationDto> Data { get; set; }
}
