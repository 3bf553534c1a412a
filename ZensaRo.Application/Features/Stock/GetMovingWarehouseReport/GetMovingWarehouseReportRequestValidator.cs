/*
 * Registers no rules, so every GetMovingWarehouseReportRequest passes validation as sent.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.Stock.GetMovingWarehouseReport;

public class GetMovingWarehouseReportRequestValidator : AbstractValidator<GetMovingWarehouseReportRequest>
{
    public GetMovingWarehouseReportRequestValidator()
    { 
    }
}
