/*
 * Rules for the electronic-transfer request; the constructor adds none, so every request passes.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.Bank.GetBankHEVTransactions
{
    public class GetBankHEVTransactionsRequestValidator : AbstractValidator<GetBankHEVTransactionsRequest>
    {

        public GetBankHEVTransactionsRequestValidator()
        {
        }
    }
}
