/*
 * Links a stock to one supplier customer by code and name, with SupplyDay held as text rather than
 * as a number.
 */
namespace ZensaRo.Application.Models.Stock.Dtos
{
    public class StockSupplierDto
    {
        public int? StockSupplierID { get; set; }
        public int? StockID { get; set; }
        public string SupplyDay { get; set; }
        public string CustomerCode { get; set; }
        public string CustomerName { get; set; }

    }
}
