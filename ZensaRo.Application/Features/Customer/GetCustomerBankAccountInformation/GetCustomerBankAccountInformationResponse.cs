/*
 * Holds two lists; the handler sets one and leaves the other null, depending on IsAccount.
 */
using ZensaRo.Application.Models.Customer.Dtos;

namespace ZensaRo.Application.Features.Customer.GetCustomerBankAccountInformation;

public class GetCustomerBankAccountInformationResponse
{
    public List<CustomerBankAccountsDto> CustomerBankAccountData { get; set; }
    public List<CustomerDto> CustomerData { get; set; }
}
