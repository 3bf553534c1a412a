/*
 * FluentValidation validator for the payment notes request; its constructor adds no rules, so
 * every request passes.
 */
using System.ComponentModel.DataAnnotations;

using FluentValidation;
using MediatR;

namespace ZensaRo.Application.Features.Customer.GetCustomerPaymentNotes;

public class GetCustomerPaymentNotesRequestValidator : AbstractValidator<GetCustomerPaymentNotesRequest>
{
    public GetCustomerPaymentNotesRequestValidator()
    {
    }
}
