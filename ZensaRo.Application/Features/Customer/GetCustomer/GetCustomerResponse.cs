/*
 * Success payload holding every customer row mapped from p_CariGetir.
 */
namespace ZensaRo.Application.Features.Customer.GetCustomer;

public class GetCustomerResponse
{
    public List<Models.Customer.Dtos.CustomerV2Dto> Data { get; set; }
}
