/*
 * Validator for transfer and EFT requests with no rules defined, so every request passes
 * validation.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.Bank.BankTransferEFTTransactions;
    public class BankTransferEFTTransactionsRequestValidator : AbstractValidator<BankTransferEFTTransactionsRequest>
    {
        public BankTransferEFTTransactionsRequestValidator()
        {
        }
    }
