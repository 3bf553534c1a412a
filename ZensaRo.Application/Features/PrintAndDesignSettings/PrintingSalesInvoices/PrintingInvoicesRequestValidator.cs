/*
 * FluentValidation validator for PrintingInvoicesRequest. Its constructor registers no rules, so
 * validation places no constraints on the request.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.PrintAndDesignSettings.PrintingSalesInvoices;

public class PrintingInvoicesRequestValidator : AbstractValidator<PrintingInvoicesRequest>
{
    public PrintingInvoicesRequestValidator()
    {

    }
}
