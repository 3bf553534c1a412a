/*
 * Rules for the single-transaction request; the constructor adds none, so every instance passes.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.Bank.GetBankTransaction
{
    public class GetBankTransactionRequestValidator : AbstractValidator<GetBankTransactionRequest>
    {

        public GetBankTransactionRequestValidator()
        {
        }
    }
}
