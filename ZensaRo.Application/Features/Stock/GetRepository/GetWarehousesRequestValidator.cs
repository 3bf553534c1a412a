/*
 * Holds no rules, so FluentValidation accepts every warehouse list request as sent.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.Stock.GetRepository
{
    public class GetWarehousesRequestValidator : AbstractValidator<GetWarehousesRequest>
    {
        public GetWarehousesRequestValidator()
        {
        }
    }
}
