/*
 * Wraps the single stock record returned by the barcode lookup.
 */
using ZensaRo.Application.Models.Stock.Dtos;

namespace ZensaRo.Application.Features.Stock.GetStockWithBarcode;

public class GetStockWithBarcodeResponse
{
    public StockDto Data { get; set; }
}
