/*
 * Defines no rules, so FluentValidation treats every GetBankAccountsInformationRequest as valid,
 * whatever its ID.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.Bank.GetBankAccountInformation
{
    public class GetBankAccountsInformationRequestValidator : AbstractValidator<GetBankAccountsInformationRequest>
    {
        public GetBankAccountsInformationRequestValidator()
        {
        }
    }
}
