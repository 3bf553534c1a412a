/*
 * Success payload holding every transfer transaction row returned for the reference.
 */
namespace ZensaRo.Application.Features.Customer.GetCustomerTransferTransaction;

public class GetCustomerTransferTransactionResponse
{
    public List<Models.Customer.Dtos.CustomerTransferTransactionDto> Data { get; set; }
}
