/*
 * FluentValidation validator for the notes request; its constructor adds no rules, so every
 * request passes.
 */
using System.ComponentModel.DataAnnotations;

using FluentValidation;
using MediatR;

namespace ZensaRo.Application.Features.Customer.GetCustomerNotes;

public class GetCustomerNotesRequestValidator : AbstractValidator<GetCustomerNotesRequest>
{
    public GetCustomerNotesRequestValidator()
    {
    }
}
