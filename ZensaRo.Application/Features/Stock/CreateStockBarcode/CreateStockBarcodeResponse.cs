/*
 * Carries the barcode string returned by the procedure to the caller.
 */
namespace ZensaRo.Application.Features.Stock.CreateStockBarcode;
public class CreateStockBarcodeResponse
{
    public string? Barcode { get; set; }
}
