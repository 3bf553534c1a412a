/*
 * FluentValidation validator for GetCustomerBalancesCashRequest; no rules are added in its
 * constructor.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.Customer.GetCustomerBalances;

public class GetCustomerBalancesCashRequestValidator : AbstractValidator<GetCustomerBalancesCashRequest>
{
    public GetCustomerBalancesCashRequestValidator()
    {
    }
}
