/*
 * Returns the ID assigned to a newly saved document.
 */
namespace ZensaRo.Application.Features.General.Documents;

public class CreateDocumentsResponse
{
	public int DocumentID { get; set; }
}
