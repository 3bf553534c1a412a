/*
 * One stock card of the Stoklar table. The price slots, group code texts, balance and Gun are not
 * table columns: queries compute them, so they stay out of the mapping.
 */
using System.ComponentModel.DataAnnotations.Schema;
using ZensaRo.Domain.Abstractions;

namespace ZensaRo.Domain.Entities.Stock;

/// <summary>
/// StokID is the only non-nullable int in the class. Every other id, including AnaStokID, DepoID,
/// the GrupKoduNID values and VarsayilanDepo, is int? and can load as null.
/// </summary>
public class Stoklar : Entity
{
    /// <summary>
    /// Aciklama1 to Aciklama4 are declared as non-nullable strings with no initializer. A Stoklar
    /// built in code therefore holds null in them until each one is set, and the same goes for the
    /// other string properties without a question mark.
    /// </summary>
    public string Aciklama1 { get; set; }
    public string Aciklama2 { get; set; }
    public string Aciklama3 { get; set; }
    public string Aciklama4 { get; set; }
    public string? AlerjenUyarisi { get; set; }
    /// <summary>
    /// NotMapped leaves these four purchase slots out of the entity model. After a load they are
    /// null unless a query fills them, and setting them before a save stores nothing. They follow
    /// the four slots of StockLatestPrices.
    /// </summary>
    [NotMapped]
    public decimal? AlisFiyat1 { get; set; }
    [NotMapped]
    public decimal? AlisFiyat2 { get; set; }
    [NotMapped]
    public decimal? AlisFiyat3 { get; set; }
    [NotMapped]
    public decimal? AlisFiyat4 { get; set; }
    public int? AnaStokID { get; set; }
    /// <summary>
    /// Bakiye is nullable, unlike StBakiyesi.Bakiye, so a stock whose balance was not computed
    /// shows null, not 0.
    /// </summary>
    [NotMapped]
    public decimal? Bakiye { get; set; }
    public string Barkod { get; set; }
    public int? BedenID { get; set; }
    public string? BoyutGrupKodu { get; set; }
    public bool? CikistaSeriKullan { get; set; }
    public int? DepoID { get; set; }
    public bool? Durumu { get; set; }
    public DateTime? DuzenlemeTarihi { get; set; }
    public string DuzenlemeYapanKullanici { get; set; }
    public bool? EksiBakiyeUyarisi { get; set; }
    public bool? EksiBakiyedeIslemiDurdur { get; set; }
    public bool? FiyatTipi { get; set; }
    public string? GTIPNo { get; set; }
    public bool? GiristeSeriKullan { get; set; }
    public string? GlobalOlcuBirimKodu { get; set; }
    /// <summary>
    /// Each GrupKoduN text is NotMapped, while the GrupKoduNID beside it is the stored column. To
    /// change a stock's group, change the ID. Changing the text alone is lost on save.
    /// </summary>
    [NotMapped]
    public string GrupKodu1 { get; set; }
    public int? GrupKodu1ID { get; set; }
    [NotMapped]
    public string GrupKodu2 { get; set; }
    public int? GrupKodu2ID { get; set; }
    [NotMapped]
    public string GrupKodu3 { get; set; }
    public int? GrupKodu3ID { get; set; }
    [NotMapped]
    public string GrupKodu4 { get; set; }
    public int? GrupKodu4ID { get; set; }
    [NotMapped]
    public string GrupKodu5 { get; set; }
    public int? GrupKodu5ID { get; set; }
    [NotMapped]
    public string GrupKodu6 { get; set; }
    public int? GrupKodu6ID { get; set; }
    /// <summary>
    /// Gun is computed like the other NotMapped members, and it stays null on a loaded row unless
    /// the query sets it.
    /// </summary>
    [NotMapped]
    public int? Gun { get; set; }
    public bool? Hizmet { get; set; }
    public decimal? HizmetDovizFiyat { get; set; }
    public int? HizmetDovizID { get; set; }
    public decimal? HizmetFiyat { get; set; }
    /// <summary>
    /// Unlike the NotMapped price slots, the four IskontoAlis and four IskontoSatis values are
    /// stored columns of this table.
    /// </summary>
    public decimal? IskontoAlis1 { get; set; }
    public decimal? IskontoAlis2 { get; set; }
    public decimal? IskontoAlis3 { get; set; }
    public decimal? IskontoAlis4 { get; set; }
    public decimal? IskontoSatis1 { get; set; }
    public decimal? IskontoSatis2 { get; set; }
    public decimal? IskontoSatis3 { get; set; }
    public decimal? IskontoSatis4 { get; set; }
    public string? IstisnaAciklama { get; set; }
    public string? IstisnaKodu { get; set; }
    public int? KaliteID { get; set; }
    public string? KaloriDegeri { get; set; }
    public DateTime? KayitTarihi { get; set; }
    public string KayitYapanKullanici { get; set; }
    public decimal? KdvAlis { get; set; }
    public decimal? KdvSatis { get; set; }
    public bool? LimitDisindaIslemiDurdur { get; set; }
    public bool? LimitUyarisi { get; set; }
    public int? MarkaID { get; set; }
    public decimal? MaxsimumStok { get; set; }
    public decimal? MinFiyat { get; set; }
    public decimal? MinimumStok { get; set; }
    public byte[]? ModelDataTable { get; set; }
    public int? ModelID { get; set; }
    public string? OIVKodu { get; set; }
    public string? OTVKodu { get; set; }
    public decimal? Oiv { get; set; }
    public string OlcuBirimi { get; set; }
    public decimal? Otv { get; set; }
    public decimal? OtvFiyat { get; set; }
    public decimal? OzgulKutle { get; set; }
    public string? PisirilmeSuresi { get; set; }
    public int? PlasiyerOrani { get; set; }
    public int? RenkID { get; set; }
    /// <summary>
    /// These four sale slots are NotMapped like the purchase slots, so they hold values only when a
    /// query fills them, and they are never saved through this entity.
    /// </summary>
    [NotMapped]
    public decimal? SatisFiyat1 { get; set; }
    [NotMapped]
    public decimal? SatisFiyat2 { get; set; }
    [NotMapped]
    public decimal? SatisFiyat3 { get; set; }
    [NotMapped]
    public decimal? SatisFiyat4 { get; set; }
    public string SeriOnDeger { get; set; }
    public string SilenKullanici { get; set; }
    public bool? Silindi { get; set; }
    public DateTime? SilinenTarih { get; set; }
    public string StokBilgi { get; set; }
    /// <summary>
    /// StokID is 0 on a new object until it is set.
    /// </summary>
    public int StokID { get; set; }
    public string StokIsim { get; set; }
    public bool? StokKilitle { get; set; }
    public string StokKod { get; set; }
    public bool? TeraziUrunu { get; set; }
    public string? TevkifatKodu { get; set; }
    public int? TevkifatPay { get; set; }
    public int? TevkifatPayda { get; set; }
    public int? UreticiFirmaID { get; set; }
    public string UreticiKodu { get; set; }
    public int? UretimYeriID { get; set; }
    public int? VadeGunu { get; set; }
    public int? VarsayilanDepo { get; set; }
    public bool? YerliUretim { get; set; }
}
