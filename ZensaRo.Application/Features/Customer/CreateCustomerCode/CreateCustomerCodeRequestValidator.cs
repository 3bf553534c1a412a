/*
 * Validator for the code request; its constructor adds no rules, so every request passes with no
 * errors.
 */
using ZensaRo.Application.Services;
using ZensaRo.Domain.Interfaces;
using FluentValidation;

namespace ZensaRo.Application.Features.Customer.CreateCustomerCode
{
    public class CreateCustomerCodeRequestValidator : AbstractValidator<CreateCustomerCodeRequest>
    {
        public CreateCustomerCodeRequestValidator()
        {
        }
    }
}
