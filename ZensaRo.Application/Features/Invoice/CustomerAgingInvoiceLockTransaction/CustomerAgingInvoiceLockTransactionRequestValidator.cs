/*
 * Registers a FluentValidation validator for the aging lock request that defines no rules, so
 * every request passes validation.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.Invoice.CustomerAgingInvoiceLockTransaction
{
    public class CustomerAgingInvoiceLockTransactionRequestValidator : AbstractValidator<CustomerAgingInvoiceLockTransactionRequest>
    {
        public CustomerAgingInvoiceLockTransactionRequestValidator()
        {
        }
    }
}
