/*
 * FluentValidation validator for barcode requests, with an empty rule set.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.Stock.CreateStockBarcode;

public class CreateStockBarcodeRequestValidator : AbstractValidator<CreateStockBarcodeRequest>
{
    public CreateStockBarcodeRequestValidator()
    {

    }
}
