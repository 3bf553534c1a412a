/*
 * FluentValidation validator for the products request; it defines no rules, so every request
 * passes.
 */
using System.ComponentModel.DataAnnotations;

using FluentValidation;
using MediatR;

namespace ZensaRo.Application.Features.Customer.GetCustomerProducts;

public class GetCustomerProductsRequestValidator : AbstractValidator<GetCustomerProductsRequest>
{
    public GetCustomerProductsRequestValidator()
    {
    }
}
