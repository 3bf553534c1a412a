/*
 * MediatR request asking for a PDF preview of a single print design, named by its design code; its
 * handler replies with a wrapped DynamicDesignPdfPreviewResponse.
 */
using ZensaRo.Application.Models;
using MediatR;
using Swashbuckle.AspNetCore.Annotations;

namespace ZensaRo.Application.Features.PrintAndDesignSettings.DynamicDesignPdfPreview;

public class DynamicDesignPdfPreviewRequest : IRequest<Response<DynamicDesignPdfPreviewResponse>>
{
    /// <summary>
    /// Dizayn kodu (örn: IDBarkodListesi).
    /// </summary>
    [SwaggerSchema("Dizayn kodu (örn: IDBarkodListesi).", Nullable = false)]
    public string DizaynKodu { get; set; } = "";
}
