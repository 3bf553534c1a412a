/*
 * Validator for the transfer request; its constructor adds no rules, so every request passes with
 * no errors.
 */
using ZensaRo.Application.Services;
using ZensaRo.Domain.Interfaces;
using FluentValidation;

namespace ZensaRo.Application.Features.Customer.CreateCustomerTransaction
{
    public class CreateCustomerTransactionRequestValidator : AbstractValidator<CreateCustomerTransactionRequest>
    {
        public CreateCustomerTransactionRequestValidator()
        {
        }
    }
}
