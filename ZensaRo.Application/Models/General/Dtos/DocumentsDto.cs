/*
 * Same fields as Belgeler under English names, property for property, with the file content in
 * DocumentContent as a nullable byte array; no conversion logic lives here.
 */
namespace ZensaRo.Application.Models.General.Dtos;

public class DocumentsDto
{
    public int? DocumentID { get; set; }
    public string? DocumentName { get; set; }
    public string? Description { get; set; }
    public string? DocumentType { get; set; }
    public string? CreatedByUser { get; set; }
    public DateTime? CreatedDate { get; set; }
    public string? ModifiedByUser { get; set; }
    public DateTime? ModifiedDate { get; set; }
    public byte[]? DocumentContent { get; set; }
    public int? ID { get; set; }
    public string? Module { get; set; }
}
