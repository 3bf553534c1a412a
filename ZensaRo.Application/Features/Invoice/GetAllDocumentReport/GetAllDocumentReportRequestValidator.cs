/*
 * Registers no rules, so every GetAllDocumentReportRequest passes FluentValidation unchanged.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.Invoice.GetAllDocumentReport;
public class GetAllDocumentReportRequestValidator:AbstractValidator<GetAllDocumentReportRequest>
{
    public GetAllDocumentReportRequestValidator()
    {
    }
}
