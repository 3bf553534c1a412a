/*
 * Returns one page of customer list results with paging figures and grand totals, all plain
 * settable values. Despite its name, the CustomerTransactionDto list holds CariHareketleriV2 items
 * rather than CustomerTransactionDto objects.
 */
namespace ZensaRo.Domain.Entities.Customer
{
    public class GetCustomerListResponse
    {
        // Veri
        public List<CariHareketleriV2>? CustomerTransactionDto { get; set; }
        public List<Cariler>? Cariler { get; set; }

        // Sayfalama bilgileri
        public int TotalPages { get; set; }       // Toplam sayfa sayısı
        /// <summary>
        /// TotalPages above is not derived here; if set as the ceiling of TotalCount over PageSize,
        /// 45 records at 20 per page give 3 pages.
        /// </summary>
        public int TotalCount { get; set; }       // Toplam müşteri sayısı
        public int PageNumber { get; set; }       // Mevcut sayfa numarası
        public int PageSize { get; set; }         // Sayfa başına kayıt sayısı

        // Toplam bilgiler
        public decimal TotalDebit { get; set; }           // Tüm sayfadaki toplam borç
        public decimal TotalCredit { get; set; }          // Tüm sayfadaki toplam alacak
        public decimal TotalBalance { get; set; }         // Tüm sayfadaki toplam bakiye
        public int TotalTransactionCount { get; set; }    // Toplam işlem sayısı

        // Açılış bakiyeleri (TL ve döviz)
        public decimal? TlBakiye { get; set; }
        public decimal? DovizBakiye { get; set; }
    }

}
