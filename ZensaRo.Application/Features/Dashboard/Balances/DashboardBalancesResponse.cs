/*
 * Plain result of the balances handler. Each figure is a decimal that stays zero when its source
 * read returns nothing.
 */
namespace ZensaRo.Application.Features.Dashboard.Balances
{
    public class DashboardBalancesResponse
    {
        public decimal CashBalance { get; set; }
        public decimal BankBalance { get; set; }
        public decimal TotalDebtorsBalance { get; set; }
        public decimal StockInventoryTotal { get; set; }
        public decimal PortfolioChequesTotal { get; set; }
    }
}
