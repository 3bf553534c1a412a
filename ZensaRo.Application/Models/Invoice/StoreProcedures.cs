/*
 * Names of the stored procedures the invoice save runs through IStoredProcedureRepository.
 */
namespace ZensaRo.Application.Enums;

/// <summary>
/// The class holds exactly these thirteen constants and no other state or members.
/// </summary>
public static class StoreProcedures
{
    /// <summary>
    /// nameof makes each value equal to its own identifier, so renaming a constant also renames the
    /// procedure it names. Because they are const, any other assembly that uses them compiles the
    /// value in and keeps the old name until it is rebuilt.
    /// </summary>
    public const string p_CariHareketiKaydet = nameof(p_CariHareketiKaydet);
    public const string p_CariTaksitKalemKaydet = nameof(p_CariTaksitKalemKaydet);
    public const string p_CariTaksitKaydet = nameof(p_CariTaksitKaydet);
    public const string p_EDonusum_EBelgeGonderimKontrol = nameof(p_EDonusum_EBelgeGonderimKontrol);
    public const string p_EIrsaliyeEkBilgilerKaydet = nameof(p_EIrsaliyeEkBilgilerKaydet);
    public const string p_HizliSatisKasaKaydet = nameof(p_HizliSatisKasaKaydet);
    public const string p_KasaHareketiKaydet_Cari = nameof(p_KasaHareketiKaydet_Cari);
    public const string p_fat_CariHareketiKaydet = nameof(p_fat_CariHareketiKaydet);
    public const string p_fat_FaturaKaydet = nameof(p_fat_FaturaKaydet);
    public const string p_fat_FaturaNoOlustur = nameof(p_fat_FaturaNoOlustur);
    public const string p_fat_FaturaSil = nameof(p_fat_FaturaSil);
    public const string p_fat_FaturalastirilmisIrsaliyeKontrolu = nameof(p_fat_FaturalastirilmisIrsaliyeKontrolu);
    public const string p_fat_KdvKaydet = nameof(p_fat_KdvKaydet);
}
