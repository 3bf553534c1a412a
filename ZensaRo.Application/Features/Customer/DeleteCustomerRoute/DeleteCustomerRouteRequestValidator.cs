/*
 * Validator for DeleteCustomerRouteRequest; its constructor adds no rules, so nothing is rejected.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.Customer.DeleteCustomerRoute;

public class DeleteCustomerRouteRequestValidator : AbstractValidator<DeleteCustomerRouteRequest>
{
    public DeleteCustomerRouteRequestValidator()
    {

    }
}
