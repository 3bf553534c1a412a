/*
 * Carries the filters for a customer transaction list preview: one nullable customer ID and two
 * dates. Both dates default to the local time at which the object is created.
 */
using ZensaRo.Application.Models;

using MediatR;

using Swashbuckle.AspNetCore.Annotations;

namespace ZensaRo.Application.Features.PrintAndDesignSettings.CustomerTransactionListPreview
{
    public class CustomerTransactionListPreviewRequest : IRequest<Response<CustomerTransactionListPreviewResponse>>
    {
        [SwaggerSchema("CariID Listesine göre filtre verir.", Nullable = true)]
        public int? CustomerIDs { get; set; }

        [SwaggerSchema("IslemTarihi1 Listesine göre filtre verir.", Nullable = true)]
        public DateTime? StartDate1 { get; set; } = DateTime.Now;

        [SwaggerSchema("IslemTarihi2 Listesine göre filtre verir.", Nullable = true)]
        public DateTime? StartDate2 { get; set; } = DateTime.Now;

    }
}
