/*
 * Holds the input for downloading stock label designs as a PDF: a design code, an optional design
 * ID and the stock rows to print. It is sent through MediatR, and the answer comes back wrapped in
 * a Response.
 */
using ZensaRo.Application.Models;
using MediatR;
using Swashbuckle.AspNetCore.Annotations;

namespace ZensaRo.Application.Features.PrintAndDesignSettings.StockLabelDesignPdf;

public class DownloadStockLabelDesignPdfRequest : IRequest<Response<DownloadStockLabelDesignPdfResponse>>
{
    [SwaggerSchema("Dizayn kodu. Boş gelirse IDBarkodListesi kullanılır.", Nullable = true)]
    public string DizaynKodu { get; set; } = "IDBarkodListesi";

    [SwaggerSchema("Seçili dizayn ID (varsa p_DizaynYukle ile yüklenir).", Nullable = true)]
    public int? DesignId { get; set; }

    [SwaggerSchema("Yazdırılacak stok satırları.", Nullable = false)]
    public List<DownloadStockLabelDesignPdfItem> Items { get; set; } = [];
}

public class DownloadStockLabelDesignPdfItem
{
    [SwaggerSchema("Stok ID", Nullable = false)]
    public int StockId { get; set; }

    [SwaggerSchema("Etiket adedi", Nullable = false)]
    public int Quantity { get; set; }

    [SwaggerSchema("Satır açıklama", Nullable = true)]
    public string? SatirAciklama { get; set; }

    [SwaggerSchema("Genel açıklama", Nullable = true)]
    public string? GenelAciklama { get; set; }
}
