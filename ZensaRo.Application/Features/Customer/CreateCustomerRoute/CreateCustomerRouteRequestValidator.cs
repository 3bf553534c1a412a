/*
 * Validator for the route request; its constructor adds no rules, so every request passes with no
 * errors.
 */
using ZensaRo.Application.Services;
using ZensaRo.Domain.Interfaces;
using FluentValidation;

namespace ZensaRo.Application.Features.Customer.CreateCustomerRoute
{
    public class CreateCustomerRouteRequestValidator : AbstractValidator<CreateCustomerRouteRequest>
    {
        public CreateCustomerRouteRequestValidator()
        {
        }
    }
}
