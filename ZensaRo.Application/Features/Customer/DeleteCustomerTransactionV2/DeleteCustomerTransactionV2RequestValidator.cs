/*
 * Validator for DeleteCustomerTransactionV2Request with an empty constructor, so every request
 * passes.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.Customer.DeleteCustomerTransactionV2;

public class DeleteCustomerTransactionV2RequestValidator : AbstractValidator<DeleteCustomerTransactionV2Request>
{
    public DeleteCustomerTransactionV2RequestValidator()
    {

    }
}
