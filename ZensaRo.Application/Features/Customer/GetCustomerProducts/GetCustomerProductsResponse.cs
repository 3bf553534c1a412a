/*
 * Holds the mapped product rows; Data is null until the handler sets it.
 */
using ZensaRo.Application.Models.Customer.Dtos;

namespace ZensaRo.Application.Features.Customer.GetCustomerProducts
{
    public class GetCustomerProductsResponse
    {
        public List<CustomerProductsDto> Data { get; set; }
    }
}
