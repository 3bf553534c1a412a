/*
 * Success payload for bank accounts: one CustomerBankAccountsV2Dto per row returned by the
 * procedure.
 */
using ZensaRo.Application.Models.Customer.Dtos;
namespace ZensaRo.Application.Features.Customer.GetCustomerBankAccounts
{
    public class GetCustomerBankAccountsResponse
    {
        public List<CustomerBankAccountsV2Dto> Data { get; set; }
    }
}
