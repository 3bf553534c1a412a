/*
 * Maps one row of a stock item view for printing. It holds code, name, barcode, unit, a local
 * production picture, six group code and name pairs, tax and withholding values, four purchase and
 * four sales discount and price slots, stock limits, manufacturer and variant attributes, and
 * audit fields. All properties are nullable and nothing is derived.
 */
namespace ZensaRo.Application.Models.PrintAndDesignSettings.Entity;

public class vw_p_Stoklar
{
    public int? StokID { get; set; }
    public bool? Durumu { get; set; }
    public DateTime? KayitTarihi { get; set; }
    public string? StokKod { get; set; }
    public string? StokIsim { get; set; }
    public string? Barkod { get; set; }
    public string? OlcuBirimi { get; set; }
    public byte[]? YerliUretimResim { get; set; }
    public string? UretimYeriAdi { get; set; }
    public string? GrupKodu1 { get; set; }
    public string? GrupKoduIsim1 { get; set; }
    public string? GrupKodu2 { get; set; }
    public string? GrupKoduIsim2 { get; set; }
    public string? GrupKodu3 { get; set; }
    public string? GrupKoduIsim3 { get; set; }
    public string? GrupKodu4 { get; set; }
    public string? GrupKoduIsim4 { get; set; }
    public string? GrupKodu5 { get; set; }
    public string? GrupKoduIsim5 { get; set; }
    public string? GrupKodu6 { get; set; }
    public string? GrupKoduIsim6 { get; set; }
    /// <summary>
    /// KdvAlis and KdvSatis are separate values, and the numbered Alis and Satis sets below run in
    /// parallel from 1 to 4; the numbering is the only link between them.
    /// </summary>
    public decimal? KdvAlis { get; set; }
    public decimal? KdvSatis { get; set; }
    public decimal? Oiv { get; set; }
    public decimal? Otv { get; set; }
    public decimal? OtvFiyat { get; set; }
    /// <summary>
    /// TevkifatPay and TevkifatPayda match the pair on FaturaKalemBilgi in name and type, so they
    /// can be copied across without conversion.
    /// </summary>
    public int? TevkifatPay { get; set; }
    public int? TevkifatPayda { get; set; }
    public decimal? IskontoAlis1 { get; set; }
    public decimal? IskontoAlis2 { get; set; }
    public decimal? IskontoAlis3 { get; set; }
    public decimal? IskontoAlis4 { get; set; }
    public decimal? IskontoSatis1 { get; set; }
    public decimal? IskontoSatis2 { get; set; }
    public decimal? IskontoSatis3 { get; set; }
    public decimal? IskontoSatis4 { get; set; }
    public int? VadeGunu { get; set; }
    /// <summary>
    /// MinumumStok and MaxsimumStok keep these spellings, and nothing here checks that the first is
    /// not above the second.
    /// </summary>
    public decimal? MinumumStok { get; set; }
    public decimal? MaxsimumStok { get; set; }
    public string? KayitYapanKullanici { get; set; }
    public string? DuzenlemeYapanKullanici { get; set; }
    public string? UreticiKodu { get; set; }
    public string? Aciklama1 { get; set; }
    public string? Aciklama2 { get; set; }
    public string? UreticiFirmaKodu { get; set; }
    public string? UreticiFirmaIsim { get; set; }
    public string? Marka { get; set; }
    public string? Model { get; set; }
    public string? Renk { get; set; }
    public string? Beden { get; set; }
    public string? Kalite { get; set; }
    public decimal? AlisFiyat1 { get; set; }
    public decimal? AlisFiyat2 { get; set; }
    public decimal? AlisFiyat3 { get; set; }
    public decimal? AlisFiyat4 { get; set; }
    public decimal? SatisFiyat1 { get; set; }
    public decimal? SatisFiyat2 { get; set; }
    public decimal? SatisFiyat3 { get; set; }
    public decimal? SatisFiyat4 { get; set; }
    public DateTime? DuzenlemeTarihi { get; set; }
}
