/*
 * Checks a login request before it reaches the handler: the company ID must be above zero, the
 * user name and password must not be empty, and ClientAppId must not be empty and must be one of
 * four fixed names.
 */
using FluentValidation;
using System.Collections.Generic;

namespace ZensaRo.Application.Features.Auth.Login
{
    /// <summary>
    /// Login isteğindeki alanları doğrular.
    /// ClientAppId boş olamaz VE whitelist'te bulunmalıdır; diğer alanlar
    /// için kendi kurallarımız da uygulanır.
    /// </summary>
    public class LoginRequestValidator : AbstractValidator<LoginRequest>
    {
        /// <summary>
        /// HashSet uses its default string comparer, so matching is exact and case-sensitive; for
        /// example, "mobilraporlama" is rejected.
        /// </summary>
        private static readonly HashSet<string> AllowedClientAppIds = new()
        {
            "FlapApiGeliştirme",
            "MobilRaporlama",
            "MobilSahaSatis",
            "FlapBulut"
        };

        public LoginRequestValidator()
        {
            RuleFor(r => r.CompanyId)
                .GreaterThan(0)
                .WithMessage("Geçerli bir şirket seçilmelidir.");

            RuleFor(r => r.UserName)
                .NotEmpty()
                .WithMessage("Kullanıcı adı boş olamaz.");

            RuleFor(r => r.Password)
                .NotEmpty()
                .WithMessage("Parola boş olamaz.");

            // An empty ClientAppId can report both messages, because Must also fails for a value
            // that is not in the set; a null value makes Contains return false.
            RuleFor(r => r.ClientAppId)
                .NotEmpty()
                .WithMessage("İstemci uygulama kodu (ClientAppId) zorunludur.")
                .Must(id => AllowedClientAppIds.Contains(id))
                .WithMessage(
                    "Geçersiz istemci uygulama kodu. " +
                    "Geçerli değerler: FlapAPI, MobilRaporlama, MobilSahaSatis, FlapBulut.");
        }
    }
}
