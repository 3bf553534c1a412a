/*
 * Registers a FluentValidation validator with no rules, so every report request passes validation.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.Stock.WarehouseTransferReport;

public class WarehouseTransferReportRequestValidator : AbstractValidator<WarehouseTransferReportRequest>
{
    public WarehouseTransferReportRequestValidator()
    {
    }
}
