/*
 * Validator for GetCustomerRequest whose constructor registers no rules of its own.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.Customer.GetCustomer
{
    public class GetCustomerRequestValidator : AbstractValidator<GetCustomerRequest> 
    {
        public GetCustomerRequestValidator()
        {
           
        }
    }
}
