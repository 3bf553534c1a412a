/*
 * Holds the previous and next record ID pairs returned by the handler; Data is null until
 * assigned.
 */
using ZensaRo.Application.Models.Customer.Entity;
using ZensaRo.Domain.Entities.Customer;

namespace ZensaRo.Application.Features.Customer.GetCustomerOrderRecordGet
{
    public class GetCustomerOrderRecordGetResponse
    {
        public List<CariSiraliKayitNo> Data { get; set; }
    }
}
