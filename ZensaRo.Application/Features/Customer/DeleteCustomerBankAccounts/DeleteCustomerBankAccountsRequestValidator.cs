/*
 * FluentValidation validator for DeleteCustomerBankAccountsRequest; its constructor defines no
 * rules, so any request passes validation.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.Customer.DeleteCustomerBankAccounts;

public class DeleteCustomerBankAccountsRequestValidator : AbstractValidator<DeleteCustomerBankAccountsRequest>
{
    public DeleteCustomerBankAccountsRequestValidator()
    {

    
        }
    }
