/*
 * Registers a validator for bank movement requests with no rules, so every request passes.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.Bank.BankTransactions;

public class BankTransactionsRequestValidator : AbstractValidator<BankTransactionsRequest>
{
    public BankTransactionsRequestValidator()
    {
    }
}
