/*
 * Validator for GeneralSettingsSaveRequest that has no rules, so every request passes validation.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.Settings.GeneralSettingsSave;

public class GeneralSettingsSaveRequestValidator : AbstractValidator<GeneralSettingsSaveRequest>
{
    public GeneralSettingsSaveRequestValidator()
    {
    }
}
