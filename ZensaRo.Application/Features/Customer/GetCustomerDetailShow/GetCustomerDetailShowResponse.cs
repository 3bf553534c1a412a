/*
 * Success payload for receipt line details: one CustomerDetailDto per line the repository
 * returned.
 */
using ZensaRo.Application.Models.Customer.Dtos;

namespace ZensaRo.Application.Features.Customer.GetCustomerDetailShow
{
    public class GetCustomerDetailShowResponse
    {
        public List<CustomerDetailDto> Data { get; set; }
    }
}
