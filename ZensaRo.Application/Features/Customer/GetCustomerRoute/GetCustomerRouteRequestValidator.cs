/*
 * Defines a FluentValidation validator for the route request that adds no rules, so every request
 * passes it.
 */
using System.ComponentModel.DataAnnotations;

using FluentValidation;
using MediatR;

namespace ZensaRo.Application.Features.Customer.GetCustomerRoute;

public class GetCustomerRouteRequestValidator : AbstractValidator<GetCustomerRouteRequest>
{
    public GetCustomerRouteRequestValidator()
    {
    }
}
