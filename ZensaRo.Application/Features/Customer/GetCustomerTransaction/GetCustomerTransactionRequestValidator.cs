/*
 * Validator for GetCustomerTransactionRequest; its constructor adds no rules, so page values are
 * not range-checked here.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.Customer.GetCustomerTransaction
{
    public class GetCustomerTransactionRequestValidator : AbstractValidator<GetCustomerTransactionRequest> 
    {
        public GetCustomerTransactionRequestValidator()
        {
           
        }
    }
}
