/*
 * Validator for the entry and exit report request that defines no rules, accepting any filter.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.Stock.GetWarehouseEntryExitReport;

public class GetWarehouseEntryExitReportRequestValidator : AbstractValidator<GetWarehouseEntryExitReportRequest>
{
    public GetWarehouseEntryExitReportRequestValidator()
    {

    }
}
