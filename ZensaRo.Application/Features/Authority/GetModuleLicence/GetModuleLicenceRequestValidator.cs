/*
 * Validator with no rules, so every licence request passes it.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.Authority.GetModuleLicence;

public class GetModuleLicenceRequestValidator : AbstractValidator<GetModuleLicenceRequest>
{
    public GetModuleLicenceRequestValidator()
    {
    }
}
