/*
 * Declares no rules, so every POS request passes FluentValidation.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.Bank.CreateBankPOS;
public class CreateBankPOSRequestValidator : AbstractValidator<CreateBankPOSRequest>
{
    public CreateBankPOSRequestValidator()
    {

    }
}
