/*
 * Declares an empty FluentValidation validator whose target type is CreateStockBarcodeRequest; it
 * defines no rules for any request.
 */
using ZensaRo.Application.Features.Stock.CreateStockBarcode;
using ZensaRo.Domain.Repositories;
using FluentValidation;

namespace ZensaRo.Application.Features.Stock.GetByNextStock
{
    public class GetByNextStockRequestValidator : AbstractValidator<CreateStockBarcodeRequest>
    {
        public GetByNextStockRequestValidator()
        {
        }
    }
}
