/*
 * Registers a FluentValidation validator for the description request; its constructor adds no
 * rules, so every request passes validation.
 */
using System.ComponentModel.DataAnnotations;

using FluentValidation;
using MediatR;

namespace ZensaRo.Application.Features.Customer.GetCustomerTransactionDescription;

public class GetCustomerTransactionDescriptionRequestValidator : AbstractValidator<GetCustomerTransactionDescriptionRequest>
{
    public GetCustomerTransactionDescriptionRequestValidator()
    {
    }
}
