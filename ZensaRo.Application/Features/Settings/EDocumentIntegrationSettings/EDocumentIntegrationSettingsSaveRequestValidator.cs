/*
 * Validates an integration settings save request before it is handled. The integrator must be EDM,
 * compared case-insensitively after trimming. The user, the password and both default series must
 * be non-empty.
 */
using System;
using FluentValidation;
using ZensaRo.Application.Models;

namespace ZensaRo.Application.Features.Settings.EDocumentIntegrationSettings
{
    public class EDocumentIntegrationSettingsSaveRequestValidator : AbstractValidator<EDocumentIntegrationSettingsSaveRequest>
    {
        public EDocumentIntegrationSettingsSaveRequestValidator()
        {
            RuleFor(x => x.EF_Entegrator)
                .NotEmpty().WithMessage("EF_Entegrator zorunludur.")
                .Must(x => string.Equals(x?.Trim(), "EDM", StringComparison.OrdinalIgnoreCase))
                .WithMessage("Bu surumde desteklenen entegrator yalnizca 'EDM' degeridir.");

            // NotEmpty on a string also rejects whitespace-only values, not just null or "".
            RuleFor(x => x.EF_User)
                .NotEmpty().WithMessage("EDM entegrasyonu icin EF_User zorunludur.");

            RuleFor(x => x.EF_Password)
                .NotEmpty().WithMessage("EDM entegrasyonu icin EF_Password zorunludur.");

            RuleFor(x => x.DefaultEInvoiceSeries)
                .NotEmpty().WithMessage("Varsayilan e-Fatura serisi zorunludur.");

            RuleFor(x => x.DefaultEArchiveSeries)
                .NotEmpty().WithMessage("Varsayilan e-Arsiv serisi zorunludur.");
        }
    }
}
