/*
 * Both the type and the group code are required, by the required modifier at construction and by
 * [Required] during model validation, before the usage count query runs.
 */
using MediatR;
using ZensaRo.Application.Models;
using Swashbuckle.AspNetCore.Annotations;

namespace ZensaRo.Application.Features.General.GroupCodesControl;
using System.ComponentModel.DataAnnotations;
 
public class GroupCodesControlRequest : IRequest<Response<GroupCodesControlResponse>>
{ 
    [Required]
    [SwaggerSchema("Tur (zorunlu)", Nullable = false)]
    public required string Type { get; set; }
    
    [Required]
    [SwaggerSchema("GrupKod (zorunlu)", Nullable = false)]
    public required string GroupCode { get; set; }
}
