/*
 * FluentValidation validator for DeleteCustomerNotesRequest; its constructor adds no rules, so any
 * request passes.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.Customer.DeleteCustomerNotes;

public class DeleteCustomerNotesRequestValidator : AbstractValidator<DeleteCustomerNotesRequest>
{
    public DeleteCustomerNotesRequestValidator()
    {

    
        }
    }
