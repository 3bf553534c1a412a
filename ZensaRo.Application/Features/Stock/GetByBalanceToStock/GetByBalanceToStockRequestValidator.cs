/*
 * Registers a FluentValidation validator for the balance request that holds no rules, so every ID
 * passes this step.
 */
using ZensaRo.Domain.Repositories;
using FluentValidation;

namespace ZensaRo.Application.Features.Stock.GetByBalanceToStock
{
    public class GetByBalanceToStockRequestValidator : AbstractValidator<GetByBalanceToStockRequest>
    {
        public GetByBalanceToStockRequestValidator()
        {
        }
    }
}
