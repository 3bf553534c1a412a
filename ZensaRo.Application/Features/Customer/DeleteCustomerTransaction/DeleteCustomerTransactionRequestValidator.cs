/*
 * Validator for DeleteCustomerTransactionRequest; it declares no rules, so every request passes
 * validation.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.Customer.DeleteCustomerTransaction;

public class DeleteCustomerTransactionRequestValidator : AbstractValidator<DeleteCustomerTransactionRequest>
{
    public DeleteCustomerTransactionRequestValidator()
    {

    }
}
