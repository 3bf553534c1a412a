/*
 * Request for one warehouse by its integer code, handled by GetWarehousesTableRequestHandler.
 */
using ZensaRo.Application.Models;
using ZensaRo.Application.Models.Stock.Dtos;
using MediatR;
using Swashbuckle.AspNetCore.Annotations;
using System.ComponentModel.DataAnnotations;

namespace ZensaRo.Application.Features.Stock.GetWarehousesTable;

public class GetWarehousesTableRequest : IRequest<Response<GetWarehousesTableResponse>>
{
    /// <summary>
    /// Because the code is an int, it is 0 when not set.
    /// </summary>
    [SwaggerSchema("DepoKod", Nullable = true)]
    [Required]
    public int WarehouseCode { get; set; }
}
