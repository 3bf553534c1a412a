/*
 * Carries a service record as a MediatR request answered by Response<ServiceRecordResponse>. It
 * holds a code, a name, a unit, purchase VAT, up to three group codes, local and currency prices,
 * and a description. VatPurchase, ServicePrice and ServiceCurrencyPrice are non-nullable decimals,
 * so they stay 0 unless the client sends them. ServiceCode and ServiceName are non-nullable
 * strings, and unlike the optional fields their Swagger schema is not marked Nullable.
 */
using ZensaRo.Application.Models;
using MediatR;
using Swashbuckle.AspNetCore.Annotations;

namespace ZensaRo.Application.Features.Stock.ServiceRecord
{
    public class ServiceRecordRequest : IRequest<Response<ServiceRecordResponse>>
    {
        /// <summary>
        /// Holds -1 when the client leaves it out, and is null only when sent as null.
        /// </summary>
        [SwaggerSchema("ServiceRecordID", Nullable = true)]
        public int? ServiceRecordID { get; set; } = -1;

        [SwaggerSchema("ServiceCode")]
        public string ServiceCode { get; set; }

        [SwaggerSchema("ServiceName")]
        public string ServiceName { get; set; }

        [SwaggerSchema("Unit")]
        public string? Unit { get; set; }

        [SwaggerSchema("VatPurchase")]
        public decimal VatPurchase { get; set; }

        [SwaggerSchema("GroupCode1ID", Nullable = true)]
        public int? GroupCode1ID { get; set; }

        [SwaggerSchema("GroupCode2ID", Nullable = true)]
        public int? GroupCode2ID { get; set; }

        [SwaggerSchema("GroupCode3ID", Nullable = true)]
        public int? GroupCode3ID { get; set; }

        [SwaggerSchema("ServicePrice")]
        public decimal ServicePrice { get; set; }

        [SwaggerSchema("ServiceCurrencyPrice")]
        public decimal ServiceCurrencyPrice { get; set; }

        [SwaggerSchema("ServiceCurrencyUnit", Nullable = true)]
        public string? ServiceCurrencyUnit { get; set; }

        [SwaggerSchema("Description", Nullable = true)]
        public string? Description { get; set; }
    }
}
