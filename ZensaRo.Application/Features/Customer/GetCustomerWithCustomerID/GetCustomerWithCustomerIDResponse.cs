/*
 * Success payload with the customer rows found for the requested ID.
 */
namespace ZensaRo.Application.Features.Customer.GetCustomerWithCustomerID;

public class GetCustomerWithCustomerIDResponse
{
    
    public List<Models.Customer.Dtos.CustomerV2Dto> Data { get; set; }
}
