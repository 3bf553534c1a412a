/*
 * Query input for listing cash desks: an optional user filter and an active flag defaulting to
 * true, sent to the stored procedure as Kullanici and Aktif.
 */
using ZensaRo.Application.Models;
using MediatR;
using Swashbuckle.AspNetCore.Annotations;

namespace ZensaRo.Application.Features.Case.GetCase;

public class GetCaseRequest : IRequest<Response<GetCaseResponse>>
{
    /// <summary>
    /// YetkiliKullanici ya göre filtre verir.
    /// </summary>
    [SwaggerSchema("YetkiliKullanici ya göre filtre verir.", Nullable = true)]
    public string? ByUser { get; set; }
    /// <summary>
    /// Aktif mi? (isteğe bağlı). Varsayılan: true
    /// </summary>
    [SwaggerSchema("Aktif mi? (isteğe bağlı). Varsayılan: true", Nullable = true)]
    public bool Active { get; set; } = true;
}
