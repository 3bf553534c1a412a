/*
 * Defines no rules, so every GetStockWithBarcodeFromStokUnitRequest passes this validator without
 * any checks.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.Stock.GetByStoklarWithBarcodeFromStokUnit;

public class GetStockWithBarcodeFromStokUnitRequestValidator : AbstractValidator<GetStockWithBarcodeFromStokUnitRequest>
{
    public GetStockWithBarcodeFromStokUnitRequestValidator()
    {

    }
}
