/*
 * FluentValidation validator for DeleteCustomerGuarantorRequest; its constructor defines no rules,
 * so every request passes.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.Customer.DeleteCustomerGuarantorDelete;

public class DeleteCustomerGuarantorRequestValidator : AbstractValidator<DeleteCustomerGuarantorRequest>
{
    public DeleteCustomerGuarantorRequestValidator()
    {

    
        }
    }
