/*
 * Validator for the create request. It declares no rules of its own.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.Salesman.CreateSalesman;

public class CreateSalesmanRequestValidator : AbstractValidator<CreateSalesmanRequest>
{
    public CreateSalesmanRequestValidator()
    {
    }
}
