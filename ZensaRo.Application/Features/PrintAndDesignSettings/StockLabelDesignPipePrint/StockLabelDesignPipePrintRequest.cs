/*
 * MediatR request for pipe label printing, answered with a Response-wrapped
 * StockLabelDesignPipePrintResponse. Its SwaggerSchema attributes describe each property in the
 * API schema.
 */
using System.Collections.Generic;
using MediatR;
using Swashbuckle.AspNetCore.Annotations;
using ZensaRo.Application.Models;

namespace ZensaRo.Application.Features.PrintAndDesignSettings.StockLabelDesignPipePrint;

public class StockLabelDesignPipePrintRequest : IRequest<Response<StockLabelDesignPipePrintResponse>>
{
    [SwaggerSchema(Description = "Ağa bağlı veya yerel yazıcı adı.", Nullable = true)]
    public string? PrinterName { get; set; }

    [SwaggerSchema(Description = "Dizayn kodu. Boş gelirse IDBarkodListesi kullanılır.", Nullable = true)]
    public string DizaynKodu { get; set; } = "IDBarkodListesi";

    [SwaggerSchema(Description = "Pipe'da test modu.", Nullable = true)]
    public bool Test { get; set; }

    [SwaggerSchema(Description = "Yazdırılacak stok satırları.", Nullable = false)]
    public List<StockLabelDesignPipePrintItem> Items { get; set; } = new();
}
