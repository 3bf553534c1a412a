/*
 * Rejects customer-balance list requests whose page is negative or whose page size falls outside 1
 * to 1000 inclusive.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.PreAccounting.CustomerBalanceList;

public class CustomerBalanceListRequestValidator : AbstractValidator<CustomerBalanceListRequest>
{
    public CustomerBalanceListRequestValidator()
    {
        RuleFor(x => x.Page).GreaterThanOrEqualTo(0);
        RuleFor(x => x.PageSize).GreaterThan(0).LessThanOrEqualTo(1000);
    }
}
