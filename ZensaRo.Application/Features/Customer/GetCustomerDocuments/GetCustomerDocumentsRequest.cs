/*
 * Defines the MediatR request that asks for a customer's documents by ID and declares
 * Response<GetCustomerDocumentsResponse> as its result. ID is required both when the object is
 * built in code and in the Swagger schema.
 */
using ZensaRo.Application.Interfaces;
using ZensaRo.Application.Models;
using ZensaRo.Domain.Common;
using ZensaRo.Domain.Interfaces;
using FluentValidation;
using MediatR;
using Swashbuckle.AspNetCore.Annotations;
using System.ComponentModel.DataAnnotations;

namespace ZensaRo.Application.Features.Customer.GetCustomerDocuments
{
    public class GetCustomerDocumentsRequest : IRequest<Response<GetCustomerDocumentsResponse>>
    {
        [Required]
        [SwaggerSchema(Description = "ID (zorunlu)", Nullable = false)]
        public required int ID { get; set; }
    }
}
