/*
 * Scale barcode number and type as text, and barcode decimals as a nullable decimal.
 */
namespace ZensaRo.Domain.Entities.Settings
{
    public class ScaleSettingsDto
    {
        public string? BarcodeNumber { get; set; }
        public string? BarcodeType { get; set; }
        public decimal? BarcodeDecimal { get; set; }
    }
}
