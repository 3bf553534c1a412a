using ZensaRo.Application.Models;
using MediatR;
using Swashbuckle.AspNetCore.Annotations;
using System.ComponentModel.DataAnnotations;

namespace ZensaRo.Application.Features.Stock.GetStockCensus;

/// <summary>
/// Stok Sayım İsteği
/// </summary>
public class GetStockCensusRequest : IRequest<Response<GetStockCensusResponse>>
{
    /// <summary>
    /// TARIH (zorunlu)
    /// </summary>
    [Required]
    [SwaggerSchema("TARIH (zorunlu)", Nullable = false)]
    public required DateTime Date { get; set; }
}
