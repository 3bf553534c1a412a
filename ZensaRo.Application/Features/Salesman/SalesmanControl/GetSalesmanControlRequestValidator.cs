/*
 * Declares a class with an empty constructor, no rules and no validator base type.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.Salesman.SalesmanControl;

internal class GetSalesmanControlRequestValidator
{
    public GetSalesmanControlRequestValidator()
    {
    }
}
