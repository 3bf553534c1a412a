/*
 * Shapes a stock balance answer as one row per stock code with its total Balance, plus a nested
 * list of per-warehouse, per-serial-number balance rows. The list is not initialized, so it stays
 * null until the producer assigns it.
 */
namespace ZensaRo.Application.Models.Stock.Dtos
{
    public class StBalanceDto
    {
        public string StockCode { get; set; }
        public string StockName { get; set; }
        public decimal? Balance { get; set; }
        public List<StBalanceSerialDto> StBalanceSerialDto { get; set; }
    }

    public class StBalanceSerialDto
    {
        public string WarehouseCode { get; set; }
        public string WarehouseName { get; set; }
        public string SerialNumber { get; set; }
        public decimal? Balance { get; set; }
        public string Description1 { get; set; }
        public string Description2 { get; set; }
        public string Description3 { get; set; }
        public string Description4 { get; set; }
    }
}
