/*
 * Delete command for one bank branch, answered by DeleteBankBranchRequestHandler with a
 * Response<DeleteBankBranchResponse>. ID identifies the branch and is mandatory through both the
 * required modifier and [Required].
 */
using ZensaRo.Application.Models;
using MediatR;
using Swashbuckle.AspNetCore.Annotations;
using System.ComponentModel.DataAnnotations;

namespace ZensaRo.Application.Features.Bank.DeleteBankBranch
{
    public class DeleteBankBranchRequest : IRequest<ZensaRo.Application.Models.Response<DeleteBankBranchResponse>>
    {
        /// <summary>
        /// Banka Şube Id
        /// </summary>
        [Required]
        [SwaggerSchema("Banka Şube Id (zorunlu)", Nullable = false)]
        public required int ID { get; set; }

        /// <summary>
        /// Silen Kullanıcı
        /// </summary>

        [SwaggerSchema("Silen Kullanıcı (zorunlu)", Nullable = false)]
        public string DeleteUser { get; set; }
    }
}
