/*
 * Validator with no rules, so every CustomerListDesignSettingsRequest passes validation.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.PrintAndDesignSettings.CustomerListDesignSettings
{
    public class CustomerListDesignSettingsRequestValidator : AbstractValidator<CustomerListDesignSettingsRequest>
    {
    }
}
