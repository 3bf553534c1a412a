using FluentValidation;
using MediatR;

namespace ZensaRo.Application.Features.General.GetSpecialParameter;

/// <summary>
/// GetSpecialParameterRequest için doğrulama kuralları
/// </summary>
public class GetSpecialParameterRequestValidator : AbstractValidator<GetSpecialParameterRequest>
{
}
