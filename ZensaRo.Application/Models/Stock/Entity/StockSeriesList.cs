/*
 * Holds one serial line as nested in StockTransactionList.stockSeriesLists. Its value-type members
 * take their defaults when not set, so an unset GC is '\0', Quantity is 0, Deleted is false and
 * RecordDate and EditDate are DateTime.MinValue, never null. GuidID is plain text, so no Guid
 * format is enforced.
 */
namespace ZensaRo.Application.Models.Stock.Entity
{
    public class StockSeriesList
    {
        public int ID { get; set; }
        public string StockCode { get; set; }
        public string SerialNumber { get; set; }
        public char GC { get; set; }
        public string? Description1 { get; set; }
        public string? Description2 { get; set; }
        public string? Description3 { get; set; }
        public string? Description4 { get; set; }
        public decimal Quantity { get; set; }
        public string? Unit { get; set; }
        public DateTime RecordDate { get; set; }
        public string? CreatedByUser { get; set; }
        public DateTime EditDate { get; set; }
        public string EditedByUser { get; set; }
        public bool Deleted { get; set; }
        public string GuidID { get; set; }
        public string WarehouseCode { get; set; }
    }
}
