/*
 * Rejects line-item requests whose fatura_id is zero or negative, using the same message the
 * handler returns.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.EDocumentIntegration.Invoices;

public class GetPendingInvoiceLinesRequestValidator : AbstractValidator<GetPendingInvoiceLinesRequest>
{
    public GetPendingInvoiceLinesRequestValidator()
    {
        RuleFor(x => x.FaturaId)
            .GreaterThan(0)
            .WithMessage("fatura_id gecerli bir deger olmalidir.");
    }
}
