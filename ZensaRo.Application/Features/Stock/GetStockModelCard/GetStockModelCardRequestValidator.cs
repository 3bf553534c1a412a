/*
 * Registers no rules, so any model card request passes FluentValidation unchanged.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.Stock.GetStockModelCard
{
    public class GetStockModelCardRequestValidator : AbstractValidator<GetStockModelCardRequest>
    {
        public GetStockModelCardRequestValidator()
        {

        }
    }
}
