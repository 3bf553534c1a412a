/*
 * Registers no rules, so every GetExemptionCodeRequest passes FluentValidation unchanged.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.Stock.GetExemptionCode;

public class GetExemptionCodeRequestValidator : AbstractValidator<GetExemptionCodeRequest>
{
    public GetExemptionCodeRequestValidator()
    { 
    }
}
