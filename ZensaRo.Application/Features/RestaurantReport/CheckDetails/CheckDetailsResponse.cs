/*
 * Line items of one check in the order CheckDetailsRequestHandler sorted them, each copying its
 * stored columns one to one.
 */
namespace ZensaRo.Application.Features.RestaurantReport.CheckDetails;

public class CheckDetailsResponse
{
    public List<CheckDetailsItemDto> Data { get; set; } = new();
}

public class CheckDetailsItemDto
{
    public string? StokKod { get; set; }
    public string? StokIsim { get; set; }
    public decimal? Miktar { get; set; }
    public decimal? Fiyat { get; set; }
    public decimal? Tutar { get; set; }
    public decimal? Indirim { get; set; }
    /// <summary>
    /// True for lines marked deleted, which are returned alongside the live lines.
    /// </summary>
    public bool? Silindi { get; set; }
    public string? KayitYapanKullanici { get; set; }
    public DateTime? KayitTarihi { get; set; }
    public string? DuzenlemeYapanKullanici { get; set; }
    public DateTime? DuzenlemeTarihi { get; set; }
    public string? Aciklama { get; set; }
}
