/*
 * Declares no rules, so every DeleteBankAccountRequest passes FluentValidation.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.Bank.DeleteBankAccount;

public class DeleteBankAccountRequestValidator : AbstractValidator<DeleteBankAccountRequest>
{
    public DeleteBankAccountRequestValidator()
    {

    }
}
