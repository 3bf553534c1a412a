/*
 * Declares a validator for the save-design request that defines no rules, so every request passes
 * it.
 */
namespace ZensaRo.Application.Features.PrintAndDesignSettings.CreateCustomerListDesignSettings;
using FluentValidation;

public class CreateCustomerListDesignSettingsRequestValidator : AbstractValidator<CreateCustomerListDesignSettingsRequest>
{
    public CreateCustomerListDesignSettingsRequestValidator()
    { 
    }
}
