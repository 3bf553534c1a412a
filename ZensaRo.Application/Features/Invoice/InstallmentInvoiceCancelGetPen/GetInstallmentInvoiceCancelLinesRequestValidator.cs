/*
 * Declares a FluentValidation validator for GetInstallmentInvoiceCancelLinesRequest with no rules,
 * so every request passes it.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.Invoice.InstallmentInvoiceCancelGetPen;

    public class GetInstallmentInvoiceCancelLinesRequestValidator : AbstractValidator<GetInstallmentInvoiceCancelLinesRequest>
    {
        public GetInstallmentInvoiceCancelLinesRequestValidator()
        {
        }
    }
