/*
 * Rejects a ChangeAdminPasswordRequest whose NewPassword is null, empty, whitespace or longer than
 * 50 characters, with a separate Turkish message for each rule.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.Admin.ChangeAdminPassword
{
    public class ChangeAdminPasswordRequestValidator : AbstractValidator<ChangeAdminPasswordRequest>
    {
        public ChangeAdminPasswordRequestValidator()
        {
            RuleFor(r => r.NewPassword)
                .NotEmpty().WithMessage("Yeni parola boş olamaz.")
                .MaximumLength(50).WithMessage("Parola en fazla 50 karakter olabilir.");
        }
    }
}
