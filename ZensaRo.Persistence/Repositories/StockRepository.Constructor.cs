/*
 * Declares the stock repository's constructor over the company AppDbContext (the other parts
 * use it through the field context), plus two internal, fully nullable row shapes for price
 * queries.
 */
using ZensaRo.Domain.Entities.Stock;
using ZensaRo.Domain.Repositories;
using ZensaRo.Persistence.Abstractions;

namespace ZensaRo.Persistence.Repositories;

public partial class StockRepository : GenericRepository<Stoklar>, IStockRepository
{
    public StockRepository(AppDbContext context) : base(context)
    {
        this.context = context;
    }
}

/// <summary>
/// Every property is nullable, so a missing column value maps to null.
/// </summary>
internal class StokFiyatRow
{
    public int? StokID { get; set; }
    public string? Tip { get; set; }
    public int? Sira { get; set; }
    public decimal? Fiyat { get; set; }
    public decimal? Tutar { get; set; }
}

/// <summary>
/// Visible only inside this assembly.
/// </summary>
internal class StockPriceUpdateLookupRow
{
    public int? StokFiyatID { get; set; }
    public string? DovizKod { get; set; }
    public string? BirimKodu { get; set; }
    public string? BirimAdi { get; set; }
    public int? KaynakTuru { get; set; }
    public decimal? KarMarji { get; set; }
}
