/*
 * MediatR request for receipt line details, keyed by a receipt number and a type string, both
 * declared with C# required and [Required] and shown non-nullable in Swagger.
 */
using MediatR;
using System.ComponentModel.DataAnnotations;
using Swashbuckle.AspNetCore.Annotations;

namespace ZensaRo.Application.Features.Customer.GetCustomerDetailShow;

public class GetCustomerDetailShowRequest : IRequest<Models.Response<GetCustomerDetailShowResponse>>
{
    [Required]
    [SwaggerSchema("ReceiptNo (zorunlu)", Nullable = false)]
    public required string ReceiptNo { get; set; }


    [Required]
    [SwaggerSchema("Type (zorunlu)", Nullable = false)]
    public required string Type { get; set; }
}
