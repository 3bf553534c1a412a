/*
 * Holds no rules, so any GetStockWithBarcodeRequest passes this validator unchanged.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.Stock.GetStockWithBarcode;

public class GetStockWithBarcodeRequestValidator : AbstractValidator<GetStockWithBarcodeRequest>
{
    public GetStockWithBarcodeRequestValidator()
    {
    }
}
