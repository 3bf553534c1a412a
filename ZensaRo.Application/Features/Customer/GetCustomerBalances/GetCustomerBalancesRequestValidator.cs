/*
 * Validator for GetCustomerBalancesRequest; it defines no rules and accepts every request.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.Customer.GetCustomerBalances;

public class GetCustomerBalancesRequestValidator : AbstractValidator<GetCustomerBalancesRequest>
{
    public GetCustomerBalancesRequestValidator()
    {

    }
}
