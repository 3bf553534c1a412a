/*
 * Declares no rules, so every CreateBankRequest passes FluentValidation.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.Bank.CreateBank;
public class CreateBankRequestValidator : AbstractValidator<CreateBankRequest>
{
    public CreateBankRequestValidator()
    {

    }
}
