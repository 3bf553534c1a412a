/*
 * Wraps one page of vw_CariHareketleri rows with paging figures; the list may be null, and each
 * row also carries the same four paging members unmapped.
 */
namespace ZensaRo.Domain.Entities.Customer
{
    public class GetCustomerTransactionListResponse
    {
        // Veri
        public List<vw_CariHareketleri>? vw_CariHareketleri { get; set; }

        // Sayfalama bilgileri
        public int TotalPages { get; set; }       // Toplam sayfa sayısı
        public int TotalCount { get; set; }       // Toplam kayıt sayısı
        public int PageNumber { get; set; }       // Mevcut sayfa numarası
        public int PageSize { get; set; }         // Sayfa başına kayıt sayısı
    }

}
