/*
 * Success payload for cash balances: one CustomerBalancesCashDto per procedure row.
 */
using ZensaRo.Application.Models.Customer.Dtos;

namespace ZensaRo.Application.Features.Customer.GetCustomerBalances
{
    public class GetCustomerBalancesCashResponse
    {
        public List<CustomerBalancesCashDto> Data { get; set; }
    }
}
