/*
 * Links a stock to one supplier customer by code and name, with SupplyDay held as a string.
 */
namespace ZensaRo.Application.Models.Stock.Dtos
{
    public class StSupplierInfo
    {
        public int? StockSupplierID { get; set; }
        public int? StockID { get; set; }
        public string? SupplyDay { get; set; }
        public string? CustomerCode { get; set; }
        public string? CustomerName { get; set; }
    }
}
