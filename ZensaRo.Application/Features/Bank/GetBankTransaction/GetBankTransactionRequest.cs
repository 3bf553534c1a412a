/*
 * MediatR request carrying one required integer ID and answered with a Response wrapping
 * GetBankTransactionResponse; Swagger shows ID as non-nullable.
 */
using ZensaRo.Application.Models;
using MediatR;
using System.ComponentModel.DataAnnotations;
using Swashbuckle.AspNetCore.Annotations;

namespace ZensaRo.Application.Features.Bank.GetBankTransaction
{
    public class GetBankTransactionRequest : IRequest<Response<GetBankTransactionResponse>>
    {
        [Required]
        [SwaggerSchema("ID (zorunlu)", Nullable = false)]
        public required int ID { get; set; }
    }
}
