/*
 * Request for a single unit of measure identified by its string code.
 */
using ZensaRo.Application.Models;
using ZensaRo.Application.Models.Stock.Dtos;
using MediatR;
using Swashbuckle.AspNetCore.Annotations;
using System.ComponentModel.DataAnnotations;

namespace ZensaRo.Application.Features.Stock.GetUnitsOfMeasurementTable;

public class GetUnitsOfMeasurementTableRequest : IRequest<Response<GetUnitsOfMeasurementTableResponse>>
{
    /// <summary>
    /// The code goes to the repository lookup exactly as sent, with no trimming or case change.
    /// </summary>
    [SwaggerSchema("BirimKodu", Nullable = true)]
    [Required]
    public string UnitCode { get; set; }
}
