/*
 * Response carrying the customer's balance values, each wrapped in a CustomerBalanceDto.
 */
using ZensaRo.Application.Models.Customer.Dtos;
using System.Collections.Generic;

namespace ZensaRo.Application.Features.Customer.GetCustomerBalances;

public class GetCustomerBalancesResponse
{
    public List<CustomerBalanceDto> Data
    {
        get;
        set;
    }
}
