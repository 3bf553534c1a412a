/*
 * FluentValidation validator for GetCustomerDocumentsRequest; its constructor adds no rules of its
 * own.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.Customer.GetCustomerDocuments;

public class GetCustomerDocumentsRequestValidator : AbstractValidator<GetCustomerDocumentsRequest>
{
    public GetCustomerDocumentsRequestValidator()
    {
    }
}
