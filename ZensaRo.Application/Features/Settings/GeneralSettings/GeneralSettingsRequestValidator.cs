/*
 * Validator for GeneralSettingsRequest that defines no rules, so every request passes.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.Settings.GeneralSettings;

public class GeneralSettingsRequestValidator: AbstractValidator<GeneralSettingsRequest>
{
    public GeneralSettingsRequestValidator()
    {
        
    }
}
