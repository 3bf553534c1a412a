/*
 * Validator for GetCustomerTransferTransactionRequest; its empty constructor registers no rules
 * for ReferenceNo.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.Customer.GetCustomerTransferTransaction
{
    public class GetCustomerTransferTransactionRequestValidator : AbstractValidator<GetCustomerTransferTransactionRequest>
    {
        public GetCustomerTransferTransactionRequestValidator()
        {
           
        }
    }
}
