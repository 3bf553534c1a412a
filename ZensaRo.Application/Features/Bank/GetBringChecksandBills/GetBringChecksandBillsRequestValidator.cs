/*
 * FluentValidation validator with no rules, so every GetBringChecksandBillsRequest passes this
 * validation step.
 */
using FluentValidation;
using MediatR;

namespace ZensaRo.Application.Features.Bank.GetBringChecksandBills
{
    public class GetBringChecksandBillsRequestValidator : AbstractValidator<GetBringChecksandBillsRequest>
    {
        public GetBringChecksandBillsRequestValidator()
        {
        }
    }
}
