/*
 * Restaurant tickets as the hourly sales and cancellation reports read them: the ticket with its
 * time, paid and cancelled flags and total, its payment rows, and one cancelled-line report row.
 */
namespace ZensaRo.Domain.Entities.Restaurant
{
    public class Adisyonlar
    {
        public int ID { get; set; }
        public DateTime? AVTarih { get; set; }
        public bool? Odendi { get; set; }
        public bool? AVIptal { get; set; }
        public decimal? Toplam { get; set; }
    }

    public class AdisyonOdemeleri
    {
        public int AdisyonID { get; set; }
    }

    public class AdisyonDetay
    {
        public string? TableName { get; set; }
        public string? AdisyonNo { get; set; }
        public string? StockCode { get; set; }
        public string? StockName { get; set; }
        public decimal? PrintedCancelQuantity { get; set; }
        public decimal? Quantity { get; set; }
        public decimal? Price { get; set; }
        public decimal? Amount { get; set; }
        public DateTime? EditDate { get; set; }
        public string? CancelReason { get; set; }
        public string? EditedByUser { get; set; }
    }
}
