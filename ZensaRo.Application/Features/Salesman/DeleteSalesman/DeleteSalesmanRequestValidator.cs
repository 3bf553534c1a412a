/*
 * Validator for the delete request. It declares no rules of its own.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.Salesman.DeleteSalesman;

public class DeleteSalesmanRequestValidator : AbstractValidator<DeleteSalesmanRequest>
{
    public DeleteSalesmanRequestValidator()
    {
    }
}
