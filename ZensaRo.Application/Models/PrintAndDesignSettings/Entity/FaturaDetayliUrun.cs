/*
 * Holds one printable invoice line as flat, all-nullable properties: stock identity, quantities,
 * currency, tax and three discount rates, grouping codes, free-text notes and the priced amounts.
 * No property is computed, so unit prices, discount amounts and discounted totals are only as
 * consistent as the code that fills them, and a missing value stays null rather than becoming
 * zero.
 */
namespace ZensaRo.Application.Models.PrintAndDesignSettings.Entity;

public class FaturaDetayliUrun
{
    public int? UstID { get; set; }
    public string? StokKod { get; set; }
    public string? StokIsim { get; set; }
    public string? Birim { get; set; }
    public decimal? Miktar { get; set; }
    public decimal? TemelMiktar { get; set; }
    public string? Doviz { get; set; }
    public string? KdvDahil { get; set; }
    public decimal? Kdv { get; set; }
    public decimal? Iskonto1 { get; set; }
    public decimal? Iskonto2 { get; set; }
    public decimal? Iskonto3 { get; set; }
    public string? Aciklama1 { get; set; }
    public string? Aciklama2 { get; set; }
    public string? Aciklama3 { get; set; }
    public string? Aciklama4 { get; set; }
    public string? GrupKod { get; set; }
    public string? GrupIsim { get; set; }
    public string? GrupKod2 { get; set; }
    public string? GrupIsim2 { get; set; }
    public decimal? KdvliBirimFiyat { get; set; }
    public decimal? KdvsizBirimFiyat { get; set; }
    public decimal? Fiyat { get; set; }
    public decimal? Tutar { get; set; }
    public decimal? KdvsizTutar { get; set; }
    public decimal? IndirimTutari { get; set; }
    public decimal? KdvsizIndirimliBirimFiyat { get; set; }
    /// <summary>
    /// IndirimliTutar, KdvsizIndirimliTutarTutar, KdvliIndirimliTutari and KdvliIndirimliTutar are
    /// separate, independent properties, so a report must bind the one its data source fills.
    /// </summary>
    public decimal? IndirimliTutar { get; set; }
    public decimal? KdvsizIndirimliTutarTutar { get; set; }
    public decimal? KdvliIndirimliTutari { get; set; }
    public decimal? KdvliIndirimliTutar { get; set; }
}
