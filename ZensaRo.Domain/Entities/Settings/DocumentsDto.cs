/*
 * Describes a stored document, with audit fields for creator and modifier and its raw bytes in
 * DocumentContent. It carries both DocumentID and ID as separate nullable integers, and Module as
 * free text.
 */
using System;

namespace ZensaRo.Domain.Entities.Settings
{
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
}
