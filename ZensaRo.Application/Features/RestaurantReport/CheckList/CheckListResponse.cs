/*
 * Output of CheckListRequestHandler: one row per invoice in the range, with check data, computed
 * sums and a payment status.
 */
namespace ZensaRo.Application.Features.RestaurantReport.CheckList;

public class CheckListResponse
{
    public List<CheckListItemDto> Data { get; set; } = new();
}

public class CheckListItemDto
{
    public string? MasaAdi { get; set; }
    /// <summary>
    /// Set by the SQL CASE: 'İptal Edildi' takes precedence over 'Açık'. A check that is neither,
    /// or an invoice with no check row, shows 'Kapalı'.
    /// </summary>
    public string? FisDurumu { get; set; }
    public string? AdisyonNo { get; set; }
    public string? CariIsim { get; set; }
    public string? CariAdres { get; set; }
    public int? KisiSayisi { get; set; }
    public decimal? AraToplam { get; set; }
    /// <summary>
    /// Sum of quantity times price over the check's lines whose Indirim is 100, or 0 when there are
    /// none.
    /// </summary>
    public decimal? IkramIndirim { get; set; }
    public string? KayitYapanKullanici { get; set; }
    public decimal? Indirim { get; set; }
    public decimal? Tutar { get; set; }
    public decimal? IptalToplami { get; set; }
    /// <summary>
    /// Text in SQL Server style 120, 'yyyy-mm-dd hh:mi:ss'; the Saati fields use style 108,
    /// 'hh:mi:ss'.
    /// </summary>
    public string? AcilisTarihi { get; set; }
    public string? AcilisSaati { get; set; }
    public string? KapanisTarihi { get; set; }
    public string? KapanisSaati { get; set; }
    public string? Aciklama1 { get; set; }
    public string? Aciklama2 { get; set; }
    public string? Aciklama3 { get; set; }
    public string? Aciklama4 { get; set; }
    public int? FaturaID { get; set; }
    public int? MasaID { get; set; }
    public string? OdemeDurumu { get; set; }
}
