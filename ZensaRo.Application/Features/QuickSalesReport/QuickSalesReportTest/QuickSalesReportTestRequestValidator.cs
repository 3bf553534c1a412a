/*
 * Validator with no rules, so every test report request passes validation.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.QuickSalesReport.QuickSalesReportTest;

public class QuickSalesReportTestRequestValidator : AbstractValidator<QuickSalesReportTestRequest>
{
    public QuickSalesReportTestRequestValidator()
    {
    }
}
