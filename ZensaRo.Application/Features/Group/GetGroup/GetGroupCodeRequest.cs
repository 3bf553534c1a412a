/*
 * Optional filters for the group code lookup. Kind and GroupCode may be null. Type defaults to 0
 * when omitted but can still be sent as null explicitly.
 */
using System.ComponentModel.DataAnnotations;
using MediatR;
using ZensaRo.Application.Features.Group.GetGroupCode;
using Swashbuckle.AspNetCore.Annotations;

namespace ZensaRo.Application.Features.Group.GetGroup;

public class GetGroupCodeRequest: IRequest<ZensaRo.Application.Models.Response<GetGroupCodeResponse>>
{
    [SwaggerSchema("Tür alanına göre filtre verir.", Nullable = true)]
    public string? Kind { get; set; }
    
    [SwaggerSchema("Grup koduna göre filtre verir.", Nullable = true)]
    public string? GroupCode { get; set; }
    
    [SwaggerSchema("Tip ya göre filtre verir.. Varsayılan: 0", Nullable = true)]
    public int? Type { get; set; } = 0;
    
}
