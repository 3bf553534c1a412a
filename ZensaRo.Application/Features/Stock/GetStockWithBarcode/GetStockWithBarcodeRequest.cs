/*
 * MediatR request naming a stock by barcode. The required modifier and [Required] both insist on
 * Barcode, and [Required] also rejects an empty string.
 */
using MediatR;
using Swashbuckle.AspNetCore.Annotations;
using System.ComponentModel.DataAnnotations;

namespace ZensaRo.Application.Features.Stock.GetStockWithBarcode;

public class GetStockWithBarcodeRequest : IRequest<Models.Response<GetStockWithBarcodeResponse>>
{
    [Required]
    [SwaggerSchema("Barkod (zorunlu)", Nullable = false)]
    public required string Barcode { get; set; }
}
