/*
 * Carries a document upload: its name, type, description, owning module and related record ID. The
 * content arrives as a base64 string, which the handler decodes before saving.
 */
using ZensaRo.Application.Models.General.Dtos;
using Swashbuckle.AspNetCore.Annotations;

namespace ZensaRo.Application.Features.General.Documents;

public class CreateDocumentsRequest : IRequest<Response<CreateDocumentsResponse>>
{
	[SwaggerSchema(Description = "Belge ID (default: -1)")]
	public int DocumentID { get; set; } = -1;

	[SwaggerSchema(Description = "Belgeyi kaydeden kullanıcı")]
	public string CreatedByUsers { get; set; } = string.Empty;

	[SwaggerSchema(Description = "Belge türü (örn. .pdf, .jpg)")]
	public string DocumentTypes { get; set; } = string.Empty;

	[SwaggerSchema(Description = "Belge adı")]
	public string DocumentNamed { get; set; } = string.Empty;

	[SwaggerSchema(Description = "Belge açıklaması")]
	public string Description { get; set; } = string.Empty;

	[SwaggerSchema(Description = "Belgenin ait olduğu modül")]
    public string Module { get; set; } = string.Empty;

    /// <summary>
    /// Although described as binary content, this is a base64 string. Text that is not valid base64
    /// makes the handler return a failure before any database call.
    /// </summary>
    [SwaggerSchema(Description = "Belgenin binary içeriği")]
    public string Document { get; set; } = string.Empty;

    [SwaggerSchema(Description = "İlgili Kayıt ID")]
    public int? RecordID { get; set; } = 0;

}
