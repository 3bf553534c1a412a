/*
 * Success payload of the documents handler: one mapped CustomerDocumentDto per returned row.
 */
using ZensaRo.Application.Models.Customer.Dtos;

namespace ZensaRo.Application.Features.Customer.GetCustomerDocuments
{
    public class GetCustomerDocumentsResponse
    {
        public List<CustomerDocumentDto> Data { get; set; }
    }
}
