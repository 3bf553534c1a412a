/*
 * System-wide options grouped by the existing section comments: last-price transfer per document
 * kind, information-area display, dispatch blocking, document colors, and tax and currency
 * handling. Booleans and ints are non-nullable, so a new instance reads false and zero. Text
 * options, such as the colors and the price list, are nullable strings. The last-price flags use
 * one property per document kind, so adding a document kind means adding a property here.
 */
using System;

namespace ZensaRo.Domain.Entities.Settings
{
    public class SystemSettingsDto
    {
        // --- Son fiyatları ilgili kalemlerde aktar ---
        public bool IncludeOrderRequestInStatistics { get; set; }       // Sipariş - Talep İstatistiklerinde
        /// <summary>
        /// Each of these eight flags is independent. DoNotUseLastCustomerPrice below holds text
        /// rather than a flag and is read separately.
        /// </summary>
        public bool SalesDispatchUseLastCustomerPrice { get; set; }     // SİP bilgisine göre aktar (Satış İrsaliyesi)
        public bool PurchaseDispatchUseLastCustomerPrice { get; set; }  // SİP bilgisine göre aktar (Alış İrsaliyesi)
        public bool SalesInvoiceUseLastCustomerPrice { get; set; }      // SİP bilgisine göre aktar (Satış Faturası)
        public bool PurchaseInvoiceUseLastCustomerPrice { get; set; }   // SİP bilgisine göre aktar (Alış Faturası)
        public bool RequestUseLastCustomerPrice { get; set; }           // SİP bilgisine göre aktar (Talep)
        public bool OfferUseLastCustomerPrice { get; set; }             // SİP bilgisine göre aktar (Teklif)
        public bool ReceivedOrderUseLastCustomerPrice { get; set; }     // SİP bilgisine göre aktar (Alınan Sipariş)
        public bool GivenOrderUseLastCustomerPrice { get; set; }        // SİP bilgisine göre aktar (Verilen Sipariş)
        public string? DoNotUseLastCustomerPrice { get; set; }          // Aç. içindeki metni taşıyan belgelerde SİP bilgisine göre aktarma
        public string? DefaultCustomerPriceList { get; set; }           // Varsayılan Satış Fiyat Listesi

        // --- Bilgi Alanında göster ---
        public int StockStatisticLastXRecord { get; set; }              // Stok İstatistikleri (Son x adet)
        public bool ShowPriceInGuide { get; set; }                      // Stok rehberinde tutarı göster
        public bool SalesmanApplication { get; set; }                   // Satış Elemanı Uygulaması
        /// <summary>
        /// UseCurrency and ProcessCurrencyMovement, near the end, both concern currency but are
        /// stored as independent flags.
        /// </summary>
        public bool UseCurrency { get; set; }                           // Döviz Para Birimi Kullan
        public bool InstantSearchCustomer { get; set; }                 // Cari Hesap Anlık Arama
        public bool InstantSearchStock { get; set; }                    // Stok Anlık Arama
        public bool FocusSearchOnSubRow { get; set; }                   // Odak alt satırdaki arama metin kutusunda
        public bool PartialInvoicingInDispatch { get; set; }            // İrsaliyede Kısmi Faturalama Yap

        // --- Satış israliyesinde cari hesabı blokeli olanlarda uyarı ver ---
        public bool BlockStockCustomerInDispatch { get; set; }          // Stok hesap blokesini uygula
        /// <summary>
        /// The two blocking flags are stored separately, and this class does not link them.
        /// </summary>
        public bool RemoveServiceStockCustomerBlock { get; set; }       // Blokeyi kaldıranlar stok açan hizmetlere uygulansın

        // --- Belge Renk Ayarları ---
        public string? DispatchColor { get; set; }                      // İrsaliye Rengi
        /// <summary>
        /// Colors are free text with no format check here. Each document kind has its own value,
        /// which is null when unset.
        /// </summary>
        public string? OrderColor { get; set; }                         // Sipariş Rengi
        public string? RequestOfferColor { get; set; }                  // Talep - Teklif Rengi
        public string? InvoiceColor { get; set; }                       // Fatura Rengi
        public string? ReturnColor { get; set; }                        // İade Rengi
        public string? ConsignmentColor { get; set; }                   // Konsinye Rengi
        public string? ProformaColor { get; set; }                      // Proforma Rengi
        public string? QuickSaleColor { get; set; }                     // Hızlı satış Rengi
        public string? RestaurantColor { get; set; }                    // Restaurant Rengi

        // --- Bilgi Alanında Göster (integrated) ---
        public bool CalculateSecondUnitFromDefault { get; set; }        // Default birimden çevrim yaparak ikinci birimi hesapla.
        /// <summary>
        /// UseOtv and UseOiv are separate tax switches that can both be on.
        /// </summary>
        public bool UseOtv { get; set; }                                // Özel Tüketim Vergisi Kullan
        public bool UseOiv { get; set; }                                // Otomatik ÖİV
        public bool UseDateCriteriaInReports { get; set; }              // Raporlarda tarih aralığı ile listele

        /// <summary>
        /// CurrencyType is a plain int that is zero on a new instance; this class gives no meaning
        /// to its values.
        /// </summary>
        public int CurrencyType { get; set; }                           // Currency Type
        public bool ProcessCurrencyMovement { get; set; }               // Döviz Para Birimi: Döviz Hareketleri İşlemesi
    }
}
