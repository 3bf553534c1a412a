/*
 * Registers a validator for CustomerListPreviewRequest with no rules, so every request passes
 * validation, including one with null or empty CustomerIDs.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.PrintAndDesignSettings.CustomerListPreview
{
    /// <summary>
    /// CustomerListPreviewRequest için Fluent Validation kuralları.
    /// </summary>
    public class CustomerListPreviewRequestValidator : AbstractValidator<CustomerListPreviewRequest>
    {
        public CustomerListPreviewRequestValidator()
        {
        }
    }
}
