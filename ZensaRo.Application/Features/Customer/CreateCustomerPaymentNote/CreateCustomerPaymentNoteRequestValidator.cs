/*
 * Validator for the payment note request; its constructor adds no rules, so every request passes
 * with no errors.
 */
using ZensaRo.Application.Services;
using FluentValidation;

namespace ZensaRo.Application.Features.Customer.CreateCustomerPaymentNote
{
    public class CreateCustomerPaymentNoteRequestValidator : AbstractValidator<CreateCustomerPaymentNoteRequest>
    {
        public CreateCustomerPaymentNoteRequestValidator()
        {
        }
    }
}
