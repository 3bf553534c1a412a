/*
 * Document row with the same fields as Belgeler, except that BelgeID here is a non-nullable int
 * that starts at 0 instead of an int?.
 */
namespace ZensaRo.Application.Models.Customer.Entity;

public class CariBelgeler
{
    public int BelgeID { get; set; }
    public string? BelgeIsmi { get; set; }
    public string? Aciklama { get; set; }
    public string? BelgeTuru { get; set; }
    public DateTime? KayitTarihi { get; set; }
    public string? KayitYapanKullanici { get; set; }
    public DateTime? DuzenlemeTarihi { get; set; }
    public string? DuzenlemeYapanKullanici { get; set; }
    public byte[]? Belge { get; set; }
    public int? ID { get; set; }
    public string? Modul { get; set; }
}
