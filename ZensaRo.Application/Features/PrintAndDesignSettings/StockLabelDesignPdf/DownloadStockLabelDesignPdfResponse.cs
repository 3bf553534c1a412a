/*
 * Carries a stock label PDF as bytes plus a file name; the defaults are an empty array and
 * StockLabels.pdf rather than null.
 */
namespace ZensaRo.Application.Features.PrintAndDesignSettings.StockLabelDesignPdf;

public class DownloadStockLabelDesignPdfResponse
{
    public byte[] PdfBytes { get; set; } = Array.Empty<byte>();
    public string FileName { get; set; } = "StockLabels.pdf";
}
