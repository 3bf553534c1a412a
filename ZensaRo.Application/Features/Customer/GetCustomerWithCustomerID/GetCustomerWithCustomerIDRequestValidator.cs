/*
 * Validator for GetCustomerWithCustomerIDRequest; its constructor adds no rules, so any integer Id
 * passes here.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.Customer.GetCustomerWithCustomerID
{
    public class GetCustomerWithCustomerIDRequestValidator : AbstractValidator<GetCustomerWithCustomerIDRequest> 
    {
        public GetCustomerWithCustomerIDRequestValidator()
        {
           
        }
    }
}
