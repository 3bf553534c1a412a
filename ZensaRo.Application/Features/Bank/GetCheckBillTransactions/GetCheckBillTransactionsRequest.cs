/*
 * Input for the transaction history query; the handler sends CheckID as @CekSenetID to
 * p_CekSenetIslemleriGetir.
 */
using System.ComponentModel.DataAnnotations;
using ZensaRo.Application.Models;
using MediatR;
using Swashbuckle.AspNetCore.Annotations;

namespace ZensaRo.Application.Features.Bank.GetCheckBillTransactions
{
    public class GetCheckBillTransactionsRequest : IRequest<Response<GetCheckBillTransactionsResponse>>
    {
        [Required]
        [SwaggerSchema("CekSenetId (zorunlu)", Nullable = false)]
        public required int CheckID { get; set; }
    }
}
