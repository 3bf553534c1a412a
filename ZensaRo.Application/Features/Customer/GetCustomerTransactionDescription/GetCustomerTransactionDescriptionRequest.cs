/*
 * Defines the MediatR request for transaction descriptions; it has no properties, so every call
 * asks for the same list.
 */
using System.ComponentModel.DataAnnotations;
using ZensaRo.Application.Models;
using Swashbuckle.AspNetCore.Annotations;
using MediatR;

namespace ZensaRo.Application.Features.Customer.GetCustomerTransactionDescription
{
    public class GetCustomerTransactionDescriptionRequest : IRequest<Response<GetCustomerTransactionDescriptionResponse>>
    {
    }
}
