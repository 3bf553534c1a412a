/*
 * Declares no rules, so every DeleteBankCheckRequest is valid to FluentValidation.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.Bank.DeleteBankCheck
{
    public class DeleteBankCheckRequestValidator : AbstractValidator<DeleteBankCheckRequest>
    {
        public DeleteBankCheckRequestValidator()
        {
        }
    }
}
