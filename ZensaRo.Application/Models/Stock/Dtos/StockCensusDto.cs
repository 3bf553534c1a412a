/*
 * Holds one stock census entry for a stock and warehouse on a date, with audit fields for record,
 * edit and soft delete. The quantity is carried both in the entered Unit and in BaseUnit, and this
 * type does not convert between the two pairs.
 */
using System;

namespace ZensaRo.Application.Models.Stock.Dtos
{
    public class StockCensusDto
    {
        public int? Id { get; set; }
        public DateTime? Date { get; set; }
        public int? StockId { get; set; }
        public string Unit { get; set; }
        public decimal? Quantity { get; set; }
        public string BaseUnit { get; set; }
        public decimal? BaseQuantity { get; set; }
        public int? WarehouseId { get; set; }
        public DateTime? RecordDate { get; set; }
        public string RecordedByUser { get; set; }
        public DateTime? EditDate { get; set; }
        public string EditedByUser { get; set; }
        public bool? IsDeleted { get; set; }
        public DateTime? DeletedDate { get; set; }
        public string DeletedByUser { get; set; }

    }
}
