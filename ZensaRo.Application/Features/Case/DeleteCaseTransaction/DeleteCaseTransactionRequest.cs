/*
 * Names one cash movement by ID for deletion. DeleteCaseTransactionRequestHandler passes this ID
 * to p_KasaHareketiSil together with the claim user name.
 */
using ZensaRo.Application.Models;
using MediatR;
using Swashbuckle.AspNetCore.Annotations;
using System.Text.Json.Serialization;
using System.ComponentModel.DataAnnotations;

namespace ZensaRo.Application.Features.Case.DeleteCaseTransaction
{
    public class DeleteCaseTransactionRequest : IRequest<Response<DeleteCaseTransactionResponse>>
    {
        [Required] // Zorunlu alan
        [SwaggerSchema(Nullable = false, Description = "Kasa Id (zorunlu)")]
        public required int ID { get; set; }
        [SwaggerSchema(Nullable = true, Description = "Silen Kullanıcı")]
        public string  DeleteUser { get; set; }

    }
}
