/*
 * Carries the stock ID, which callers must supply, and an optional unit code; both go to the
 * denominator procedure as StokID and BirimKodu.
 */
using MediatR;
using System.ComponentModel.DataAnnotations;
using Swashbuckle.AspNetCore.Annotations;

namespace ZensaRo.Application.Features.Stock.GetStockUnitDenominator;

public class GetStockUnitDenominatorRequest : IRequest<Models.Response<GetStockUnitDenominatorResponse>>
{
    [Required]
    [SwaggerSchema(Description = "StokID (zorunlu)", Nullable = false)]
    public required int StockID { get; set; }
    [SwaggerSchema(Description = "BirimKodu", Nullable = false)]
    public string? UnitCode { get; set; }
}
