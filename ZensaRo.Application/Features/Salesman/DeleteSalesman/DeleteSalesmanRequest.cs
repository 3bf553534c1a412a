/*
 * A delete request that carries only the record ID, which the handler passes to p_PlasiyerlerSil.
 */
using ZensaRo.Application.Models;
using MediatR;
using Swashbuckle.AspNetCore.Annotations;
using System.ComponentModel.DataAnnotations;

namespace ZensaRo.Application.Features.Salesman.DeleteSalesman;
/// <summary>
/// The required keyword forces every object initializer to set ID.
/// </summary>
public class DeleteSalesmanRequest : IRequest<Response<DeleteSalesmanResponse>>
{
    /// <summary>
    /// Plasiyer Id (zorunlu)
    /// </summary>
    /// <remarks>Örnek: Id=10</remarks>
    [Required]
    [SwaggerSchema("Plasiyer Id (zorunlu)", Nullable = false)]
    public required int ID { get; set; }
}
