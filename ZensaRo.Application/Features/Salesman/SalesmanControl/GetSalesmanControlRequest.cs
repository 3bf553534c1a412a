/*
 * Carries two optional salesman filters, an ID and a salesman code, as a MediatR request answered
 * with a Response of GetSalesmanControlResponse.
 */
using System.ComponentModel.DataAnnotations;
using ZensaRo.Application.Models;
using MediatR;
using Swashbuckle.AspNetCore.Annotations;

namespace ZensaRo.Application.Features.Salesman.SalesmanControl;

public class GetSalesmanControlRequest : IRequest<Response<GetSalesmanControlResponse>>
{
    [SwaggerSchema("ID ya göre filtre verir. Varsayılan: -1", Nullable = true)]
    public long? ID { get; set; } = -1;

    [SwaggerSchema("PlasiyerKod bilgisine göre filtre verir.", Nullable = true)]
    public string? SalesmanCode { get; set; }
}
