/*
 * MediatR request selecting a stock card by its StokKod string. The required modifier and
 * [Required] both insist on it, and [Required] also rejects an empty string.
 */
using MediatR;
using Swashbuckle.AspNetCore.Annotations;
using System.ComponentModel.DataAnnotations;

namespace ZensaRo.Application.Features.Stock.GetStockWithStockCode;

public class GetStockWithStockCodeRequest : IRequest<Models.Response<GetStockWithStockCodeResponse>>
{
    [Required]
    [SwaggerSchema("StokKod (zorunlu)", Nullable = false)]
    public required string StockCode { get; set; }
}
