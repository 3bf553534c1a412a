/*
 * Validator for DeleteCustomerRequest that defines no rules, so every request passes it.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.Customer.DeleteCustomer;

public class DeleteCustomerRequestValidator : AbstractValidator<DeleteCustomerRequest>
{
    public DeleteCustomerRequestValidator()
    {

    }
}
