/*
 * Requires a non-empty Tip and an effective date range whose end is not before its start.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.EDocumentIntegration.Invoices;

public class ListPendingInvoicesRequestValidator : AbstractValidator<ListPendingInvoicesRequest>
{
    public ListPendingInvoicesRequestValidator()
    {
        RuleFor(x => x.Tip)
            .NotEmpty()
            .WithMessage("tip bos olamaz (varsayilan: SF).");

        RuleFor(x => x)
            .Must(x =>
            {
                // Missing dates default to seven days ago and now. So an end date given alone and
                // set ten days back falls before the default start, and the rule fails.
                var baslangic = x.BaslangicTarihi ?? DateTime.Now.AddDays(-7);
                var bitis = x.BitisTarihi ?? DateTime.Now;
                return bitis >= baslangic;
            })
            .WithMessage("bitis_tarihi, baslangic_tarihinden once olamaz.");
    }
}
