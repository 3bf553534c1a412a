/*
 * Requires a positive account id and leaves the dates unchecked.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.PreAccounting.BankAccountTransactions
{
    public class BankAccountTransactionsRequestValidator : AbstractValidator<BankAccountTransactionsRequest>
    {
        public BankAccountTransactionsRequestValidator()
        {
            RuleFor(x => x.AccountId).GreaterThan(0);
        }
    }
}
