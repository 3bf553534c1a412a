/*
 * Declares a FluentValidation validator for the request that defines no rules, so every request
 * passes.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.Bank.CheckNoteTransactions;

public class CheckNoteTransactionsRequestValidator : AbstractValidator<CheckNoteTransactionsRequest>
{
    public CheckNoteTransactionsRequestValidator()
    {

    }
}
