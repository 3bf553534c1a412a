/*
 * Registers a FluentValidation validator for the previous-stock request that defines no rules, so
 * every ID passes this step.
 */
using ZensaRo.Domain.Repositories;
using FluentValidation;

namespace ZensaRo.Application.Features.Stock.GetByPreviousStock
{
    public class GetByPreviousStockRequestValidator : AbstractValidator<GetByPreviousStockRequest>
    {
        public GetByPreviousStockRequestValidator()
        {
        }
    }
}
