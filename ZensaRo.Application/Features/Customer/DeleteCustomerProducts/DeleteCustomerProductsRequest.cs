/*
 * MediatR request carrying the integer ID of a customer-products record to delete; the required
 * keyword forces callers to set it.
 */
using System.ComponentModel.DataAnnotations;
using Swashbuckle.AspNetCore.Annotations;
using MediatR;
using ZensaRo.Application.Models;

namespace ZensaRo.Application.Features.Customer.DeleteCustomerProducts;

public class DeleteCustomerProductsRequest : IRequest<Response<DeleteCustomerProductsResponse>>
{
    [Required]
    [SwaggerSchema("ID (zorunlu)", Nullable = false)]
    public required int ID { get; set; }
}
