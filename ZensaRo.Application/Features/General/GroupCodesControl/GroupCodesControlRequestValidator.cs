using FluentValidation;
using MediatR;

namespace ZensaRo.Application.Features.General.GroupCodesControl;


/// <summary>
/// GroupCodesControlRequest için doğrulama kuralları
/// </summary>
public class GroupCodesControlRequestValidator : AbstractValidator<GroupCodesControlRequest>
{
}
