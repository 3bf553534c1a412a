/*
 * Carries the barcode for the unit-barcode stock lookup; the Required attribute and the required
 * modifier both make the caller supply it.
 */
using MediatR;
using System.ComponentModel.DataAnnotations;
using Swashbuckle.AspNetCore.Annotations;

namespace ZensaRo.Application.Features.Stock.GetByStoklarWithBarcodeFromStokUnit;

public class GetStockWithBarcodeFromStokUnitRequest : IRequest<Models.Response<GetStockWithBarcodeFromStokUnitResponse>>
{
    [Required]
    [SwaggerSchema(Description = "Barkod (zorunlu)", Nullable = false)]
    public required string Barcode { get; set; }
}
