/*
 * Registers a FluentValidation validator with no rules for the plain-list layout request, so it
 * always passes.
 */
namespace ZensaRo.Application.Features.PrintAndDesignSettings.CustomerTransactionListDesignSettings
{
    public class CustomerTransactionListDesignSettingsRequestValidator : FluentValidation.AbstractValidator<CustomerTransactionListDesignSettingsRequest>
    {
        public CustomerTransactionListDesignSettingsRequestValidator()
        {
        }
    }
}
