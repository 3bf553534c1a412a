/*
 * Requires a positive Id and a non-empty Adi and KullaniciAdi of at most 50 characters. It caps
 * Soyadi and Parola at 50.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.User.UpdateUser;

public class UpdateUserRequestValidator : AbstractValidator<UpdateUserRequest>
{
    public UpdateUserRequestValidator()
    {
        RuleFor(r => r.Id)
            .GreaterThan(0)
                .WithMessage("Geçerli bir kullanıcı seçilmelidir.");

        RuleFor(r => r.Adi)
            .NotEmpty()
                .WithMessage("Ad girmek zorunludur.")
            .MaximumLength(50);

        // NotEqual compares exactly, so only lowercase admin is refused here, the same name the
        // list query hides.
        RuleFor(r => r.KullaniciAdi)
            .NotEmpty()
                .WithMessage("Kullanıcı adı girmek zorunludur.")
            .MaximumLength(50)
            .NotEqual("admin")
                .WithMessage("'admin' kullanıcı adı ayrılmıştır.");

        RuleFor(r => r.Soyadi)
            .MaximumLength(50);

        RuleFor(r => r.Parola)
            .MaximumLength(50);
    }
}
