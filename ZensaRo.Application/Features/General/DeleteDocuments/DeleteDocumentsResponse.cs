/*
 * Reports the deleted document's ID, a success flag and a confirmation message.
 */
namespace ZensaRo.Application.Features.General.DeleteDocuments;

public  class DeleteDocumentsResponse
{
	public long? DocumentID { get; set; }
	public string Message { get; set; }
	public bool? IsSuccess { get; set; }
}
