/*
 * Wraps the document DTOs that the list handler returns under Data.
 */
using ZensaRo.Application.Models.General.Dtos;
using System.Collections.Generic;

namespace ZensaRo.Application.Features.General.GetByDocuments;

public class GetByDocumentsResponse
{
    public List<DocumentsDto> Data { get; set; }
}
