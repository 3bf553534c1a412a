/*
 * Holds one serial-number record: nullable links to a stock, a transaction and a parent, its
 * direction, quantity, unit and audit fields. GetStockTransactionDto nests a list of these.
 */
namespace ZensaRo.Application.Models.Stock.Dtos
{
    public class GetStockSeriesDto // StokSeriListesi
    {
        public int? ID { get; set; }

        public int? StockID { get; set; }

        public int? TransactionID { get; set; }

        public int? ParentID { get; set; }

        /// <summary>
        /// SerialNumber is nullable and has no length limit here, so empty or missing serials reach
        /// consumers unchecked.
        /// </summary>
        public string? SerialNumber { get; set; }

        public DateTime? Date { get; set; }

        public string? InOut { get; set; }

        public decimal? Quantity { get; set; }

        public string? Unit { get; set; }

        public string? Description1 { get; set; }

        public string? Description2 { get; set; }

        public DateTime? CreatedDate { get; set; }

        public string? CreatedByUser { get; set; }

        public DateTime? UpdatedDate { get; set; }

        public string? UpdatedByUser { get; set; }

        public bool? IsDeleted { get; set; }

        public string? DeletedByUser { get; set; }

        public DateTime? DeletedDate { get; set; }

        public string? StockCode { get; set; }

        public int? Order { get; set; }

    }
}
