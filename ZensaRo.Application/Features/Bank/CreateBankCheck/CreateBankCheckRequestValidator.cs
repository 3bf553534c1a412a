/*
 * Declares no rules, so every cheque request passes FluentValidation.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.Bank.CreateBankCheck;
public class CreateBankCheckRequestValidator : AbstractValidator<CreateBankCheckRequest>
{
    public CreateBankCheckRequestValidator()
    {

    }
}
