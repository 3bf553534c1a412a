/*
 * Validation rules for company updates: a positive Id, plus a non-empty code and name within their
 * length limits.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.Company.UpdateCompany;

public class UpdateCompanyRequestValidator : AbstractValidator<UpdateCompanyRequest>
{
    public UpdateCompanyRequestValidator()
    {
        RuleFor(r => r.Id).GreaterThan(0).WithMessage("Geçerli bir şirket seçilmelidir.");

        // Only the code and the name are checked; every other field may be null or empty.
        RuleFor(r => r.SirketKodu)
            .NotEmpty().WithMessage("Şirket kodu girmek zorunludur.")
            .MaximumLength(30);

        RuleFor(r => r.SirketAdi)
            .NotEmpty().WithMessage("Şirket adı girmek zorunludur.")
            .MaximumLength(1000);
    }
}
