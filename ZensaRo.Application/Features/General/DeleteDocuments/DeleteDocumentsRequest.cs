/*
 * Carries the ID of the document to delete. The required keyword makes object initializers set it.
 */
using Swashbuckle.AspNetCore.Annotations;
using System;
using System.ComponentModel.DataAnnotations;

namespace ZensaRo.Application.Features.General.DeleteDocuments;

public class DeleteDocumentsRequest : IRequest<Response<DeleteDocumentsResponse>>
{
	[Required]
	[SwaggerSchema(Description = "BelgeID (zorunlu)", Nullable = false)]
	public required int ID { get; set; }

}
