/*
 * Carries the ID of the group code to delete. It has no default, so it stays 0 if not set.
 */
using ZensaRo.Application.Models.General.Dtos;
using Swashbuckle.AspNetCore.Annotations;
using System.ComponentModel.DataAnnotations;

namespace ZensaRo.Application.Features.General.DeleteGroupCodes;

public class DeleteGroupCodesRequest : IRequest<Response<DeleteGroupCodesResponse>>
{
    [SwaggerSchema(Description = "ID")]
    public int ID { get; set; }
}
