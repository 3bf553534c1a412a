/*
 * Wraps the single stock record found through a unit barcode.
 */
using ZensaRo.Application.Models.Stock.Dtos;

namespace ZensaRo.Application.Features.Stock.GetByStoklarWithBarcodeFromStokUnit;

public class GetStockWithBarcodeFromStokUnitResponse
{
    public StockDto Data { get; set; }
}
