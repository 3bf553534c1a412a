/*
 * Validator for the list request, which has no properties and declares no rules.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.Salesman.GetSalesman;

public class GetSalesmanRequestValidator : AbstractValidator<GetSalesmanRequest>
{
    public GetSalesmanRequestValidator()
    {
    }
}
