/*
 * Validator for the create-customer request; it declares no rules, so every request passes
 * validation.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.Customer.CreateCustomer
{
    public class CreateCustomerRequestValidator : AbstractValidator<CreateCustomerRequest>
    {
        public CreateCustomerRequestValidator()
        {
        }
    }
}
