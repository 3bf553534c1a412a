/*
 * Declares a FluentValidation validator for the transaction list request; its constructor adds no
 * rules, so any request passes it.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.Customer.GetCustomerTransactionList
{
    public class GetCustomerTransactionListRequestValidator : AbstractValidator<GetCustomerTransactionListRequest>
    {
        public GetCustomerTransactionListRequestValidator()
        {

        }
    }
}
