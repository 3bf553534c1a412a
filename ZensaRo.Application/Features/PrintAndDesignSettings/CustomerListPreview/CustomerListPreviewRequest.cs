/*
 * Carries the customer IDs that filter a customer-list preview request.
 */
namespace ZensaRo.Application.Features.PrintAndDesignSettings.CustomerListPreview
{
    using ZensaRo.Application.Models;
    using MediatR;
    using Swashbuckle.AspNetCore.Annotations;
    public class CustomerListPreviewRequest : MediatR.IRequest<Response<CustomerListPreviewResponse>>
    {
        /// <summary>
        /// Nullable = true only shapes the Swagger schema; nothing here rejects a null or empty
        /// list, so callers may omit it.
        /// </summary>
        [SwaggerSchema("CariID Listesine göre filtre verir.", Nullable = true)]
        public System.Collections.Generic.List<int> CustomerIDs
        {
            get;
            set;
        }
    }
}
