/*
 * Input for the check-and-bill lookup: the handler sends PayrollNumber as @BorderoNo and
 * TransactionType as @IslemTuru to p_CekSenetleriGetir.
 */
using System.ComponentModel.DataAnnotations;
using ZensaRo.Application.Models;
using MediatR;
using Swashbuckle.AspNetCore.Annotations;

namespace ZensaRo.Application.Features.Bank.GetBringChecksandBills
{
    public class GetBringChecksandBillsRequest : IRequest<ZensaRo.Application.Models.Response<GetBringChecksandBillsResponse>>
    {
        [Required]
        [SwaggerSchema("BordroNo (zorunlu)", Nullable = false)]
        public required string PayrollNumber { get; set; }

        /// <summary>
        /// The Swagger text lists four accepted values, but the validator has no rules, so whatever
        /// string arrives goes to the procedure unchanged.
        /// </summary>
        [Required]
        [SwaggerSchema("İşlem Türü (zorunlu) ( Müşteri Çeki,Müşteri Senedi,Kendi Çekim,Kendi Senedim )", Nullable = false)]
        public required string TransactionType { get; set; } = "Kendi Çekim";
    }
}
