/*
 * FluentValidation validator for GetCustomerDetailShowRequest; its constructor defines no rules.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.Customer.GetCustomerDetailShow;

public class GetCustomerDetailShowRequestValidator : AbstractValidator<GetCustomerDetailShowRequest>
{
    public GetCustomerDetailShowRequestValidator()
    {
    }
}
