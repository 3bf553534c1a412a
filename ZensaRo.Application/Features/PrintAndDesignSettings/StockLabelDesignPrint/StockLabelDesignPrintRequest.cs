using MediatR;
using Swashbuckle.AspNetCore.Annotations;
using ZensaRo.Application.Models;

namespace ZensaRo.Application.Features.PrintAndDesignSettings.StockLabelDesignPrint;

/// <summary>
/// Request for DevExpress dizayn-tabanlı stok etiket yazdırma.
/// </summary>
public class StockLabelDesignPrintRequest : IRequest<Response<StockLabelDesignPrintResponse>>
{
    /// <summary>
    /// Dizayn kodu. Örn: IDBarkodListesi.
    /// </summary>
    [SwaggerSchema("Dizayn kodu. Boş gelirse IDBarkodListesi kullanılır.", Nullable = true)]
    public string DizaynKodu { get; set; } = "IDBarkodListesi";

    /// <summary>
    /// Ağdaki yazıcı adı (UNC veya yerel yazıcı adı).
    /// </summary>
    [SwaggerSchema("Ağa bağlı yazıcı adı (UNC veya yerel yazıcı adı).", Nullable = true)]
    public string? PrinterName { get; set; }

    /// <summary>
    /// Test modu. True ise yazdırma yapılmaz.
    /// </summary>
    [SwaggerSchema("True ise yazdırma yapılmaz, sadece test/doğrulama çalışır.", Nullable = true)]
    public bool TestOnly { get; set; }

    /// <summary>
    /// Yazdırılacak etiket kalemleri.
    /// </summary>
    [SwaggerSchema("Yazdırılacak stok satırları.", Nullable = false)]
    public List<StockLabelDesignPrintItem> Items { get; set; } = new();
}

/// <summary>
/// Dizayn yazdırma satırı.
/// </summary>
public class StockLabelDesignPrintItem
{
    /// <summary>
    /// Stok ID.
    /// </summary>
    [SwaggerSchema("Stok ID", Nullable = false)]
    public int StockId { get; set; }

    /// <summary>
    /// Adet.
    /// </summary>
    [SwaggerSchema("Etiket adedi", Nullable = false)]
    public int Quantity { get; set; }

    /// <summary>
    /// Satır açıklama.
    /// </summary>
    [SwaggerSchema("Satır açıklama", Nullable = true)]
    public string SatirAciklama { get; set; }

    /// <summary>
    /// Genel açıklama.
    /// </summary>
    [SwaggerSchema("Genel açıklama", Nullable = true)]
    public string GenelAciklama { get; set; }
}
