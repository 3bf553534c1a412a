/*
 * FluentValidation validator for GetCustomerBankAccountInformationRequest; its constructor adds no
 * rules, so ID and IsAccount go unchecked here.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.Customer.GetCustomerBankAccountInformation;

public class GetCustomerBankAccountInformationRequestValidator : AbstractValidator<GetCustomerBankAccountInformationRequest>
{
    public GetCustomerBankAccountInformationRequestValidator()
    {
    }
}
