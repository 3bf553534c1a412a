/*
 * Returns the saved service record's ID and the save call's success flag.
 */
namespace ZensaRo.Application.Features.Stock.ServiceRecord
{
    public class ServiceRecordResponse
    {
        public int ServiceRecordId { get; set; }
        public bool? IsSuccess { get; set; } = false;
    }
}
