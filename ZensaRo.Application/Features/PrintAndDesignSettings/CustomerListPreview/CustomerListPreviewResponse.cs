namespace ZensaRo.Application.Features.PrintAndDesignSettings.CustomerListPreview
{
    /// <summary>
    /// Cari Listesi raporu için önizleme / yazdır sonucu.
    /// </summary>
    public class CustomerListPreviewResponse
    {
        public byte[] PdfBytes { get; set; }   // PDF verisi
        public string FileName { get; set; }         // Örn: CariListesiPreview.pdf
    }
}
