namespace ZensaRo.Application.Models.Stock.Dtos
{
    public class StockInventoryReportDto
    {
        public int? StockID { get; set; }
        public string StockName { get; set; }
        public string UnitOfMeasure { get; set; }
        public decimal? OpeningBalanceIn { get; set; }
        public decimal? OpeningBalanceOut { get; set; }
        public decimal? QuantityIn { get; set; }
        public decimal? QuantityOut { get; set; }
        public decimal? RemainingQuantity { get; set; }
        public decimal? InventoryUnitPrice { get; set; }
        public string GroupCode1 { get; set; }
        public string GroupCode2 { get; set; }
        public string GroupCode3 { get; set; }
        public string GroupCode4 { get; set; }
        public string GroupCode5 { get; set; }
        public string GroupCode6 { get; set; }
        public decimal? InventoryAmount { get; set; }
    }
}
