/*
 * MediatR request for the warehouse list. By default it asks for active warehouses with no user
 * filter, because the handler sends a blank User as null.
 */
using ZensaRo.Application.Models;
using ZensaRo.Application.Models.Stock.Dtos;
using MediatR;
using Swashbuckle.AspNetCore.Annotations;
using System.ComponentModel.DataAnnotations;

namespace ZensaRo.Application.Features.Stock.GetRepository
{
    public class GetWarehousesRequest : IRequest<Response<GetWarehousesResponse>>
    {
        [Required]
        [SwaggerSchema(Description = "Aktif", Nullable = false)]
        public bool Active { get; set; } = true;
        [SwaggerSchema(Description = "Kullanici", Nullable = true)]
        public string User { get; set; } = string.Empty;

    }
}
