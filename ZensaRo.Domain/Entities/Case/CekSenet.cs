/*
 * Record of one cheque or promissory note, covering the customer it relates to (CariId, CariIsim),
 * its parties, bank details, due and payment dates, amount, instalment link, and audit and
 * soft-delete fields. Every member is nullable, including Id, so a new unsaved instance can carry
 * no key.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace ZensaRo.Domain.Entities.Case;

public class CekSenet
{
    public int? Id { get; set; }
    public string? Durumu { get; set; }
    public string? IslemTuru { get; set; }
    public string? BordroNo { get; set; }
    public DateTime? KayitTarihi { get; set; }
    public int? CariId { get; set; }
    public string? CariIsim { get; set; }
    /// <summary>
    /// Nullable flag: null is neither true nor false, so checks on it must handle all three states.
    /// </summary>
    public bool? CariyeIslensin { get; set; }
    public string? Tipi { get; set; }
    public string? Ac { get; set; }
    public string? AsilBorclu { get; set; }
    public string? CiroEden { get; set; }
    public DateTime? VadeTarihi { get; set; }
    public DateTime? OdemeTarihi { get; set; }
    public string? HesapNo { get; set; }
    public string? IbanNo { get; set; }
    public string? Banka { get; set; }
    public string? Sube { get; set; }
    public string? Il { get; set; }
    public string? Ilce { get; set; }
    public string? SeriNo { get; set; }
    public string? Aciklama1 { get; set; }
    public string? Aciklama2 { get; set; }
    public Decimal? Tutar { get; set; }
    public int? GrupKodu1Id { get; set; }
    /// <summary>
    /// KayitTarihiDb is a separate property from KayitTarihi, and nothing in this class keeps the
    /// two in step.
    /// </summary>
    public DateTime? KayitTarihiDb { get; set; }
    public string? KayitYapanKullanici { get; set; }
    public DateTime? DuzenlemeTarihi { get; set; }
    public string? DuzenlemeYapanKullanici { get; set; }
    /// <summary>
    /// Silindi, SilinenTarih and SilenKullanici together form the soft-delete record; setting one
    /// does not set the others.
    /// </summary>
    public bool? Silindi { get; set; }
    public DateTime? SilinenTarih { get; set; }
    public string? SilenKullanici { get; set; }
    public int? TakipNo { get; set; }
    public string? TaksitBaglanti { get; set; }
    public int? TaksitId { get; set; }
}
