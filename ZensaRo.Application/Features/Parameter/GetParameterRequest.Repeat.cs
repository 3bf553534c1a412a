/*
 * Defines a MediatR request answered with a wrapped GetParameterResponse, whose optional Modul
 * value is described in Swagger as a filter.
 */
using ZensaRo.Application.Models;
using MediatR;
using Swashbuckle.AspNetCore.Annotations;
namespace ZensaRo.Application.Features.Parameter
{
    public class GetParameterRequest : IRequest<Response<GetParameterResponse>>
    {
        [SwaggerSchema("Modul alanına göre filtre verir.", Nullable = true)]
        public string Modul { get; set; }
    }
}
