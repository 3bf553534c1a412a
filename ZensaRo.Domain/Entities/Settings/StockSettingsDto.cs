/*
 * Stock module options, split by the existing comments into general settings, stock movement
 * checks, advanced settings, automatic barcode codes and dynamic names. Switches are plain bools,
 * so a new instance has every one false. Decimal counts, VAT rate, unit, warehouse and barcode
 * values are nullable strings.
 */
namespace ZensaRo.Domain.Entities.Settings
{
    public class StockSettingsDto
    {
        // --- Ayarlar Sekmesi ---
        public bool UseSerialTracking { get; set; }             // Seri Takibi
        public bool UseQuickGuideInStock { get; set; }          // Hızlı Rehber Kullan
        public bool AutoAssignStockCode { get; set; }           // Stok Kodu Otomatik Ata
        /// <summary>
        /// DecimalCount, StockBalanceDecimalCount and DecimalCountForPrice are separate settings
        /// that may differ. They are text, so callers parse them before use.
        /// </summary>
        public string? DecimalCount { get; set; }               // Sipariş Miktar Ondalık Basamak
        public string? StockBalanceDecimalCount { get; set; }   // Stok Bakiyesi Ondalık Basamak
        public string? DecimalCountForPrice { get; set; }       // Fiyat Ondalık Basamak

        public bool AutoAssignBarcode { get; set; }             // Barkod Otomatik Ata
        public string? BarcodeType { get; set; }                // Barkod Tipi
        public string? DefaultUnit { get; set; }                // Varsayılan Birim
        public string? DefaultWarehouse { get; set; }           // Varsayılan Depo

        // --- Stok Hareketlerinde Kontrol Parametreleri ---
        public bool WarnOnNegativeStock { get; set; }           // Fazla Stok Çıkışında Uyar
        /// <summary>
        /// The Warn and Stop flags are separate, so both can be true at once; this class does not
        /// decide which one takes effect.
        /// </summary>
        public bool StopOnNegativeStock { get; set; }           // Fazla Stok Çıkışında Durdur
        public bool WarnOnLimitExceeded { get; set; }           // Limit Aşımında Uyar
        public bool StopOnLimitExceeded { get; set; }           // Limit Aşımında Durdur
        public string? DefaultVatRate { get; set; }             // Satış Varsayılan KDV (%)

        // --- Gelişmiş Ayarlar ---
        public bool UseWarehouse { get; set; }                  // Depo Kullan
        public bool UseQuickSaleInTrade { get; set; }           // Ticari İşlemlerde Hızlı Barkod Satışı Kullan
        /// <summary>
        /// Kept alongside AutoAssignStockCode and AutoAssignBarcode, and nothing here prevents
        /// combining them.
        /// </summary>
        public bool MakeStockCodeSameAsBarcode { get; set; }    // Stok Kodunu Barkod ile Aynı Yap

        // --- Otomatik Kod Ayarları (EAN8, EAN13, Seri, Terazi) ---
        public string? Ean8Code { get; set; }                     // EAN8 Barkod Kodu
        public string? Ean8Counter { get; set; }                  // EAN8 Barkod Sayacı
        public string? Ean13Code { get; set; }                    // EAN13 Barkod Kodu
        public string? Ean13Counter { get; set; }                 // EAN13 Barkod Sayacı
        public string? SequentialBarcodeCode { get; set; }        // Ardışık Barkod Kodu
        public string? SequentialBarcodeCounter { get; set; }     // Ardışık Barkod Sayacı
        public string? ScalePieceBarcodeCode { get; set; }        // Terazi Adet Barkodu
        public string? ScalePieceBarcodeCounter { get; set; }     // Terazi Adet Barkod Sayacı
        public string? ScaleWeightBarcodeCode { get; set; }       // Terazi Ağırlık Barkodu
        public string? ScaleWeightBarcodeCounter { get; set; }    // Terazi Ağırlık Barkod Sayacı

        // --- Dinamik Stok Ayarları ---
        public bool UseDynamicStockName { get; set; }             // Dinamik Stok İsmi Tanımla
    }
}
