/*
 * FluentValidation validator with no rules, so every GetCheckBillTransactionsRequest passes this
 * validation step.
 */
using FluentValidation;
using MediatR;

namespace ZensaRo.Application.Features.Bank.GetCheckBillTransactions
{
    public class GetCheckBillTransactionsRequestValidator : AbstractValidator<GetCheckBillTransactionsRequest>
    {
        public GetCheckBillTransactionsRequestValidator()
        {

        }
    }
}
