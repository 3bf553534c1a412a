/*
 * Rejects preview requests whose fatura_id is zero or negative, using the same message as the
 * line-item handler.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.EDocumentIntegration.Invoices;

public class PreviewPendingInvoiceRequestValidator : AbstractValidator<PreviewPendingInvoiceRequest>
{
    public PreviewPendingInvoiceRequestValidator()
    {
        RuleFor(x => x.FaturaId)
            .GreaterThan(0)
            .WithMessage("fatura_id gecerli bir deger olmalidir.");
    }
}
