/*
 * Validator for the save request that declares no rules, so every request passes it.
 */
using FluentValidation;
using Microsoft.Extensions.Logging;

namespace ZensaRo.Application.Features.Customer.CustomerTransactionSave
{
    public class CustomerTransactionSaveRequestValidator : AbstractValidator<CustomerTransactionSaveRequest>
    {
        public CustomerTransactionSaveRequestValidator()
        {
        }
    }
}
