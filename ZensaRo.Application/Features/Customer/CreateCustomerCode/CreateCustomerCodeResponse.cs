/*
 * Result holding the generated customer code, or null when none is returned.
 */
namespace ZensaRo.Application.Features.Customer.CreateCustomerCode
{
    public class CreateCustomerCodeResponse
    {
        public string CustomerCode { get; set; }
    }
}
