/*
 * MediatR request for transfer transactions matched by one required reference number, which the
 * handler passes to the stored procedure as RefNo.
 */
using MediatR;
using Microsoft.AspNetCore.Http;
using System.ComponentModel.DataAnnotations;
using Swashbuckle.AspNetCore.Annotations;

namespace ZensaRo.Application.Features.Customer.GetCustomerTransferTransaction;

public class GetCustomerTransferTransactionRequest : IRequest<Models.Response<GetCustomerTransferTransactionResponse>>
{
    [Required]
    [SwaggerSchema("RefNo (zorunlu)", Nullable = false)]
    public required string ReferenceNo { get; set; }
}
