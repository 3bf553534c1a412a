/*
 * MediatR request for the exchange rates of one day, given by Tarih; a body without Tarih binds
 * DateTime.MinValue.
 */
using MediatR;
using Swashbuckle.AspNetCore.Annotations;

namespace ZensaRo.Application.Features.Currency.GetDailyRate
{
    public class GetDailyRateRequest : IRequest<Models.Response<GetDailyRateResponse>>
    {
        [SwaggerSchema("Tarih alanına göre filtre verir.. Varsayılan: 0", Nullable = false)]
        public DateTime Tarih { get; set; }
    }
}
