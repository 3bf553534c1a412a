/*
 * Validator for GetCustomerBalanceProcedureRequest that adds no rules, so every request is
 * accepted.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.Customer.GetCustomerBalanceProcedure;

public class GetCustomerBalanceProcedureRequestValidator : AbstractValidator<GetCustomerBalanceProcedureRequest>
{
    public GetCustomerBalanceProcedureRequestValidator()
    {
         
    }
}
