/*
 * FluentValidation validator for GetCustomerBankAccountsRequest; it declares no rules in its
 * constructor.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.Customer.GetCustomerBankAccounts;

public class GetCustomerBankAccountsRequestValidator : AbstractValidator<GetCustomerBankAccountsRequest>
{
    public GetCustomerBankAccountsRequestValidator()
    {
    }
}
