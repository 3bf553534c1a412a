/*
 * Holds one stock counting line: the stock by ID, barcode, code and name, the warehouse by ID and
 * code, the counted quantity in its unit and in the base unit, and created, updated and deleted
 * audit fields.
 */
using System;

namespace ZensaRo.Application.Models.Stock.Dtos
{
    public class StockCountingDto
    {
        public int? ID { get; set; }
        public DateTime? Date { get; set; }
        public int? StockID { get; set; }
        public int? WarehouseID { get; set; }
        public string Barcode { get; set; }
        public string StockCode { get; set; }
        public string StockName { get; set; }
        public string Unit { get; set; }
        public decimal? Quantity { get; set; }
        public string BaseUnit { get; set; }
        public decimal? BaseQuantity { get; set; }

        /// <summary>
        /// WarehouseID and WarehouseCode are both carried, and this type does not check that they
        /// name the same warehouse.
        /// </summary>
        public string? WarehouseCode { get; set; }

        public DateTime? CreatedDate { get; set; }
        public string CreatedByUser { get; set; }
        public DateTime? UpdatedDate { get; set; }
        public string UpdatedByUser { get; set; }
        public bool? IsDeleted { get; set; }
        public DateTime? DeletedDate { get; set; }
        public string DeletedByUser { get; set; }
    }
}
