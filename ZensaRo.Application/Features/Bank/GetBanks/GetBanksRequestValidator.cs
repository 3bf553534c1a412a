/*
 * Rules for the bank-list request; none are added, so every request passes.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.Bank.GetBanks
{
    public class GetBanksRequestValidator : AbstractValidator<GetBanksRequest>
    {

        public GetBanksRequestValidator()
        {
        }
    }
}
