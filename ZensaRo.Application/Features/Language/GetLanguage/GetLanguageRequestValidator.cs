/*
 * Declares a validator for the language request with no rules, so every request passes it.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.Language.GetLanguage {
  public class GetLanguageRequestValidator : AbstractValidator<GetLanguageRequest> {
  }
}
