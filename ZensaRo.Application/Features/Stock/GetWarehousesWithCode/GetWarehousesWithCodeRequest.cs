/*
 * MediatR request that asks for warehouse data by a single integer WarehouseCode and expects a
 * GetWarehousesWithCodeResponse wrapped in Response.
 */
using ZensaRo.Application.Models;
using MediatR;
using Swashbuckle.AspNetCore.Annotations;
using System.ComponentModel.DataAnnotations;

namespace ZensaRo.Application.Features.Stock.GetWarehousesWithCode
{
    public class GetWarehousesWithCodeRequest : IRequest<Response<GetWarehousesWithCodeResponse>>
    {
        [Required]
        [SwaggerSchema(Description = "DepoKod", Nullable = true)]
        public int WarehouseCode { get; set; }

    }
}
