/*
 * Registers a FluentValidation validator for the cheque request that declares no rules; the
 * customer and amount checks live in the handler.
 */
using FluentValidation;
using ZensaRo.Application.Enums;

namespace ZensaRo.Application.Features.Bank.CheckBillProcess
{
    public class CheckBillProcessRequestValidator : AbstractValidator<CheckBillProcessRequest>
    {
        public CheckBillProcessRequestValidator()
        {
        }
    }
}
