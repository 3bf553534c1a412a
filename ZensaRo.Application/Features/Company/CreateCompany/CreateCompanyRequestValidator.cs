/*
 * Checks a CreateCompanyRequest, requiring a company name of at most 1000 characters and a code
 * that can be used as a database name.
 */
using FluentValidation;
using System.Text.RegularExpressions;

namespace ZensaRo.Application.Features.Company.CreateCompany
{
    public class CreateCompanyRequestValidator : AbstractValidator<CreateCompanyRequest>
    {
        /// <summary>
        /// The code must start with an ASCII letter or underscore and then contain only letters,
        /// digits or underscores, so "Firma_01" passes while "1Firma" and "Firma-01" fail.
        /// </summary>
        private static readonly Regex SafeCode = new("^[A-Za-z_][A-Za-z0-9_]*$", RegexOptions.Compiled);

        public CreateCompanyRequestValidator()
        {
            // Must handles null itself, so an empty code fails this check as well as NotEmpty.
            RuleFor(r => r.SirketKodu)
                .NotEmpty().WithMessage("Şirket kodu girmek zorunludur.")
                .MaximumLength(30)
                .Must(code => !string.IsNullOrEmpty(code) && SafeCode.IsMatch(code))
                .WithMessage("Şirket kodu yalnızca harf, rakam ve alt çizgi içerebilir ve harf/alt çizgi ile başlamalıdır.");
            RuleFor(r => r.SirketAdi)
                .NotEmpty().WithMessage("Şirket adı girmek zorunludur.")
                .MaximumLength(1000);
        }
    }
}
