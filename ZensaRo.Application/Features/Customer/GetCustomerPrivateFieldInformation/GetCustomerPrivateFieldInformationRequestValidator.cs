/*
 * FluentValidation validator for the custom field request; it adds no rules, so a null Modul also
 * passes.
 */
using System.ComponentModel.DataAnnotations;

using FluentValidation;
using MediatR;

namespace ZensaRo.Application.Features.Customer.GetCustomerPrivateFieldInformation;

public class GetCustomerPrivateFieldInformationRequestValidator : AbstractValidator<GetCustomerPrivateFieldInformationRequest>
{
    public GetCustomerPrivateFieldInformationRequestValidator()
    {
    }
}
