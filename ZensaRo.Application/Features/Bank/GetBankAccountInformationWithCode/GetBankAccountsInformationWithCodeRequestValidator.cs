/*
 * Adds no rules, so FluentValidation accepts every GetBankAccountsInformationWithCodeRequest
 * whatever its AccountCode holds.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.Bank.GetBankAccountInformationWithCode
{
    public class GetBankAccountsInformationWithCodeRequestValidator : AbstractValidator<GetBankAccountsInformationWithCodeRequest>
    {
        public GetBankAccountsInformationWithCodeRequestValidator()
        {
        }
    }
}
