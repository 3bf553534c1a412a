/*
 * Registers a FluentValidation validator for the preview request that has no rules, so every
 * request passes.
 */
namespace ZensaRo.Application.Features.PrintAndDesignSettings.CustomerTransactionListExtrePreview
{
    public class CustomerTransactionListExtrePreviewRequestValidator : FluentValidation.AbstractValidator<CustomerTransactionListExtrePreviewRequest>
    {
        public CustomerTransactionListExtrePreviewRequestValidator()
        {
        }
    }
}
