/*
 * Result of a profile save: the repository success flag and the resolved firm id.
 */
namespace ZensaRo.Application.Features.Settings.EDocumentCompanyProfile
{
    public class EDocumentCompanyProfileSaveResponse
    {
        public bool IsSuccess { get; set; }
        public int? FirmaId { get; set; }
    }
}
