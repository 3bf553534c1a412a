/*
 * MediatR request for currencies; it carries no parameters.
 */
using MediatR;
using Swashbuckle.AspNetCore.Annotations;

namespace ZensaRo.Application.Features.Currency.GetCurrency
{
    public class GetCurrencyRequest : IRequest<Models.Response<GetCurrencyResponse>>
    {
    }
}
