/*
 * Holds no rules, so every DeleteBankRequest passes FluentValidation regardless of its ID.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.Bank.DeleteBank
{
    public class DeleteBankRequestValidator : AbstractValidator<DeleteBankRequest>
    {
        public DeleteBankRequestValidator()
        {
        }
    }
}
