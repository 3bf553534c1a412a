/*
 * Payload wrapping the supplier DTO list built by the handler.
 */
using ZensaRo.Application.Models.Stock.Dtos;

namespace ZensaRo.Application.Features.Stock.GetStockSuppliers;

public class GetStockSuppliersResponse
{
  public List<StockSupplierDto> Data { get; set; }
}
