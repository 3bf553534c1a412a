/*
 * Returns the matched group codes to the caller in procedure order.
 */
using ZensaRo.Application.Models.Group.Dtos;

namespace ZensaRo.Application.Features.Group.GetGroupCode;

public class GetGroupCodeResponse
{
    public List<GroupCode> Data  { get; set; }
}
