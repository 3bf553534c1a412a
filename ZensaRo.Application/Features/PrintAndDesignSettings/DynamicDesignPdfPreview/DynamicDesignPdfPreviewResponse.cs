/*
 * Holds the exported PDF bytes and file name, defaulting to an empty array and "report.pdf".
 */
namespace ZensaRo.Application.Features.PrintAndDesignSettings.DynamicDesignPdfPreview
{
    public class DynamicDesignPdfPreviewResponse
    {
        public byte[] PdfBytes { get; set; } = Array.Empty<byte>();

        public string FileName { get; set; } = "report.pdf";
    }
}
