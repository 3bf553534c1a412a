/*
 * Carries the unit code and stock ID for a single-unit lookup; StockID starts at -1 when the
 * caller leaves it out, and both may be null.
 */
using MediatR;
using System.ComponentModel.DataAnnotations;
using Swashbuckle.AspNetCore.Annotations;

namespace ZensaRo.Application.Features.Stock.GetStockUnitTable;

public class GetStockUnitTableRequest : IRequest<Models.Response<GetStockUnitTableResponse>>
{
    [Required]
    [SwaggerSchema(Description = "BirimKodu", Nullable = true)]
    public string? UnitCode { get; set; }
    [Required]
    [SwaggerSchema(Description = "StokID", Nullable = true)]
    public int? StockID { get; set; } = -1;
}
