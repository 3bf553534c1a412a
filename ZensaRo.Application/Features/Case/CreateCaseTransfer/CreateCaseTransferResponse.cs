/*
 * Transfer result that holds only a GUID string.
 */
namespace ZensaRo.Application.Features.Case.CreateCaseTransfer
{
    public class CreateCaseTransferResponse
    {
        public string GuidId { get; set; }
    }
}
