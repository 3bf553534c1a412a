/*
 * Holds one serial-number record for a stock in a warehouse. It carries quantity, unit, four
 * descriptions, a single-character GC, a GuidID kept as text rather than as a Guid, and audit
 * fields.
 */
using System;

namespace ZensaRo.Application.Models.Stock.Dtos
{
    public class StockSeriesList
    {
        public int? ID { get; set; }
        public string StockCode { get; set; }
        public string SerialNumber { get; set; }
        public char? GC { get; set; }
        public string Description1 { get; set; }
        public string Description2 { get; set; }
        public string Description3 { get; set; }
        public string Description4 { get; set; }
        public decimal? Quantity { get; set; }
        public string Unit { get; set; }
        public DateTime? RecordDate { get; set; }
        public string CreatedByUser { get; set; }
        public DateTime? EditDate { get; set; }
        public string EditedByUser { get; set; }
        public string GuidID { get; set; }
        /// <summary>
        /// Deleted starts as false, not null. A new instance, or JSON that omits the field, reads
        /// false, while an explicit null in JSON still sets null.
        /// </summary>
        public bool? Deleted { get; set; } = false;
        public string WarehouseCode { get; set; }
    }
}
