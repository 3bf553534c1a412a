/*
 * MediatR request identifying the customer transaction to delete, either directly by ID or through
 * a reference number; the handler prefers ReferenceNo when it is non-empty.
 */
using System.ComponentModel.DataAnnotations;
using Swashbuckle.AspNetCore.Annotations;
using MediatR;
using ZensaRo.Application.Models;

namespace ZensaRo.Application.Features.Customer.DeleteCustomerTransaction;

public class DeleteCustomerTransactionRequest : IRequest<Response<DeleteCustomerTransactionResponse>>
{
    [Required]
    [SwaggerSchema("ID ", Nullable = true)]
    public int ID { get; set; }

    [SwaggerSchema("RefNo", Nullable = true)]
    public string ReferenceNo { get; set; }
}
