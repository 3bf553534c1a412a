/*
 * Pairs two cash-movement requests, CashInRequest and CashOutRequest, into one transfer command.
 * Both are required, so code that constructs it must set both, and [Required] rejects a null one.
 */
using System.ComponentModel.DataAnnotations;
using ZensaRo.Application.Features.Case.CreateCaseTransaction;
using ZensaRo.Application.Models;
using MediatR;
using Swashbuckle.AspNetCore.Annotations;

namespace ZensaRo.Application.Features.Case.CreateCaseTransfer
{
    public class CreateCaseTransferRequest : IRequest<Response<CreateCaseTransferResponse>>
    {
        [Required]
        [SwaggerSchema("Kasa Giriş (zorunlu)", Nullable = false)]
        public required CreateCaseTransactionRequest CashInRequest { get; set; }

        [Required]
        [SwaggerSchema("Kasa Çıkış (zorunlu)", Nullable = false)]
        public required CreateCaseTransactionRequest CashOutRequest { get; set; }
    }
}
