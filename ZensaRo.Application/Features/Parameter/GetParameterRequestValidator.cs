/*
 * Declares a validator for the parameter request with no rules, so every request passes it.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.Parameter {
  public class GetParameterRequestValidator : AbstractValidator<GetParameterRequest> {

  }
}
