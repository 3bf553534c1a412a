/*
 * Carries the filters for the document list: a record ID that defaults to -1 and a module that
 * defaults to empty. Both are passed unchanged to the repository.
 */
using Swashbuckle.AspNetCore.Annotations;

namespace ZensaRo.Application.Features.General.GetByDocuments;

public class GetByDocumentsRequest : IRequest<Response<GetByDocumentsResponse>>
{
    [SwaggerSchema(Description = "ID (default: -1)")]
    public int ID { get; set; } = -1;
    [SwaggerSchema(Description = "Modul")]    
    public string Module { get; set; } = string.Empty;
}
