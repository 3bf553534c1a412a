using FluentValidation;
using ZensaRo.Application.Features.Group.GetGroup;

namespace ZensaRo.Application.Features.Group.GetGroupCode;

/// <summary>
/// GetGroupCodeRequest için doğrulama kuralları
/// </summary>
public class GetGroupCodeRequestValidator : AbstractValidator<GetGroupCodeRequest>
{
}
