/*
 * Registers an empty FluentValidation validator for the statement layout request; with no rules,
 * every request is accepted.
 */
namespace ZensaRo.Application.Features.PrintAndDesignSettings.CustomerTransactionListExtreDesignSettings
{
    public class CustomerTransactionListExtreDesignSettingsRequestValidator : FluentValidation.AbstractValidator<CustomerTransactionListExtreDesignSettingsRequest>
    {
        public CustomerTransactionListExtreDesignSettingsRequestValidator()
        {
        }
    }
}
