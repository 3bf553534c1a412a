/*
 * FluentValidation validator for DeleteCustomerPaymentNoteRequest; the constructor adds no rules,
 * so every request passes.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.Customer.DeleteCustomerPaymentNote;

public class DeleteCustomerPaymentNoteRequestValidator : AbstractValidator<DeleteCustomerPaymentNoteRequest>
{
    public DeleteCustomerPaymentNoteRequestValidator()
    {

    
        }
    }
