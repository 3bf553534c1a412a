/*
 * Rules for the POS request; none are registered, so every request passes.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.Bank.GetBankPOS
{
    public class GetBankPOSRequestValidator : AbstractValidator<GetBankPOSRequest>
    {

        public GetBankPOSRequestValidator()
        {
        }
    }
}
