/*
 * One invoice or waybill row of the paged invoice lists, projected from vw_Fatura or vw_Irsaliye.
 */
namespace ZensaRo.Domain.Entities.Invoice;

/// <summary>
/// Every member of vw_Fatura appears here with the same name and type, plus FaturaSaati, Dovizli
/// and DovizVarsayilanKur. vw_Irsaliye lacks ETTN and the four Gib* members, and its
/// DonusturulmusBelgeTipi has no place here, so one FaturaAG type can hold a row of either view;
/// members the source view lacks have nothing to copy from it.
/// </summary>
public class FaturaAG
{
    /// <summary>
    /// Members are in ordinal name order, which puts AK before Aciklama1 and ETTN before
    /// EkKesintiler; both view classes use the same order, so the three are easiest to line up by
    /// name.
    /// </summary>
    public string? AK { get; set; }
    public string? Aciklama1 { get; set; }
    public string? Aciklama2 { get; set; }
    public string? Aciklama3 { get; set; }
    public string? Aciklama4 { get; set; }
    public string? Aciklama5 { get; set; }
    public string? Aciklama6 { get; set; }
    /// <summary>
    /// Amounts are decimal?, so a lifted sum such as AraToplam + OtvTutari is null when either
    /// operand is null; add ?? 0 where a total is needed.
    /// </summary>
    public decimal? AltIskonto { get; set; }
    public decimal? AraToplam { get; set; }
    public string? BelgeDurumu { get; set; }
    public string? CariAdres { get; set; }
    public string? CariBolge { get; set; }
    public string? CariCepTelefonu { get; set; }
    public bool? CariDovizHareketineIsle { get; set; }
    public bool? CariHareketineIslensin { get; set; }
    public int? CariID { get; set; }
    public string? CariIl { get; set; }
    public string? CariIlce { get; set; }
    public string? CariIsim { get; set; }
    public string? CariKod { get; set; }
    public string? CariTelefon { get; set; }
    public string? CariUlke { get; set; }
    public string? CariVergiDairesi { get; set; }
    public string? CariVergiNumarasi { get; set; }
    public string? DovizKod { get; set; }
    public decimal? DovizTutar { get; set; }
    public int? DovizVarsayilanID { get; set; }
    public decimal? DovizVarsayilanKur { get; set; }
    public bool? Dovizli { get; set; }
    public DateTime? DuzenlemeTarihi { get; set; }
    public string? DuzenlemeYapanKullanici { get; set; }
    public bool? EBelge { get; set; }
    public string? ETTN { get; set; }
    public decimal? EkKesintiler { get; set; }
    public int? FaturaID { get; set; }
    public string? FaturaNo { get; set; }
    public TimeSpan? FaturaSaati { get; set; }
    public DateTime? FaturaTarihi { get; set; }
    public string? FaturaTipi { get; set; }
    public string? FaturaTipiGercek { get; set; }
    public string? FaturaTuru { get; set; }
    public bool? FaturasiIptal { get; set; }
    public bool? FaturasiKesilmis { get; set; }
    public decimal? GenelToplam { get; set; }
    public string? GibBelge { get; set; }
    public string? GibBelgeNo { get; set; }
    public string? GibBelgeTipi { get; set; }
    public string? GibBelgeTuru { get; set; }
    /// <summary>
    /// There are two group slots: the first has no numeral suffix (GrupKod, GrupIsim) and the
    /// second is suffixed 2, unlike the GrupKodu1-6 numbering of StokListesi.
    /// </summary>
    public string? GrupIsim { get; set; }
    public string? GrupIsim2 { get; set; }
    public string? GrupKod { get; set; }
    public string? GrupKod2 { get; set; }
    public decimal? HesaplananKdv { get; set; }
    public decimal? IskontoOrani { get; set; }
    public decimal? IskontoTutari { get; set; }
    public DateTime? KayitTarihi { get; set; }
    public string? KayitYapanKullanici { get; set; }
    public bool? Muhasebelestirilmis { get; set; }
    public decimal? OdenecekKdv { get; set; }
    public decimal? OtvTutari { get; set; }
    /// <summary>
    /// PlasiyerIsim and PlasiyerKod match the PlasiyerKontrol members of the same names; PlasiyerID
    /// is int? here but int there.
    /// </summary>
    public int? PlasiyerID { get; set; }
    public string? PlasiyerIsim { get; set; }
    public string? PlasiyerKod { get; set; }
    public decimal? SatirIskontosu { get; set; }
    public bool? StokHareketineIslensin { get; set; }
    public int? SubeID { get; set; }
    /// <summary>
    /// There are eight TeslimCari* members; FaturaTeslimCariDto has these plus TeslimCariID, which
    /// this class does not carry.
    /// </summary>
    public string? TeslimCariAdres { get; set; }
    public string? TeslimCariCepTelefonu { get; set; }
    public string? TeslimCariIl { get; set; }
    public string? TeslimCariIlce { get; set; }
    public string? TeslimCariIsim { get; set; }
    public string? TeslimCariKod { get; set; }
    public string? TeslimCariTelefon { get; set; }
    public string? TeslimCariUlke { get; set; }
    public decimal? TevkifatTutari { get; set; }
    public decimal? Toplam { get; set; }
    public decimal? ToplamIskonto { get; set; }
    public int? VadeGunu { get; set; }
    public DateTime? VadeTarihi { get; set; }
}
