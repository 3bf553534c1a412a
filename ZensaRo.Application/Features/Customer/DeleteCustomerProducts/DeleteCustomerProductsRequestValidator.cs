/*
 * Validator for DeleteCustomerProductsRequest with an empty rule set, so it accepts every request.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.Customer.DeleteCustomerProducts;

public class DeleteCustomerProductsRequestValidator : AbstractValidator<DeleteCustomerProductsRequest>
{
    public DeleteCustomerProductsRequestValidator()
    {

    }
}
