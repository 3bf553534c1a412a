/*
 * Transfer result: the outgoing and incoming movement IDs, a success flag and message, and the
 * GUID string shared by both movements.
 */
namespace ZensaRo.Application.Features.Case.CreateCaseTransferMovements
{
    public class CreateCaseTransferMovementsResponse
    {
        public long? ToCaseTransferMovementsId { get; set; }

        public long? FromCaseTransferMovementsId { get; set; }
        public string? Message { get; set; }
        public bool? IsSuccess { get; set; }
        public string? GuidId { get; set; }
    }
}
