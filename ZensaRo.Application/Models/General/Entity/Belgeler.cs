/*
 * Document record with name, description, type, audit user and time fields, and the file content
 * itself as a nullable byte array; every field is nullable.
 */
namespace ZensaRo.Application.Models.General.Entity;

public class Belgeler
{
    public int? BelgeID { get; set; }
    public string? BelgeIsmi { get; set; }
    public string? Aciklama { get; set; }
    public string? BelgeTuru { get; set; }
    public string? KayitYapanKullanici { get; set; }
    public DateTime? KayitTarihi { get; set; }
    public string? DuzenlemeYapanKullanici { get; set; }
    public DateTime? DuzenlemeTarihi { get; set; }
    /// <summary>
    /// When filled, this property holds the whole file in memory on each instance.
    /// </summary>
    public byte[]? Belge { get; set; }
    public int? ID { get; set; }
    public string? Modul { get; set; }
}
