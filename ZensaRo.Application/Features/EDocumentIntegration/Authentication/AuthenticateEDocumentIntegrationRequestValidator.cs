/*
 * The check runs only when Kullanici is non-blank, so null, empty or whitespace-only values pass
 * whatever their length.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.EDocumentIntegration.Authentication;

/// <summary>
/// Kullanici verilmişse en fazla 128 karakter olmalıdır.
/// </summary>
public class AuthenticateEDocumentIntegrationRequestValidator : AbstractValidator<AuthenticateEDocumentIntegrationRequest>
{
    public AuthenticateEDocumentIntegrationRequestValidator()
    {
        RuleFor(x => x.Kullanici)
            .MaximumLength(128)
            .When(x => !string.IsNullOrWhiteSpace(x.Kullanici));
    }
}
