/*
 * One processing step of a cheque or note, pointing to its CekSenet through CekSenetID, with
 * document status, step id, date, slip number, note, and audit and soft-delete fields. Nothing
 * here makes CekSenetID unique, so several step rows can share it.
 */
namespace ZensaRo.Domain.Entities.Case;

public class CekSenetIslemler
{
    public int? ID { get; set; }
    public int? CekSenetID { get; set; }
    public string? EvrakDurumu { get; set; }
    public int? IslemID { get; set; }
    public DateTime? IslemTarihi { get; set; }
    public string? BordroNo { get; set; }
    public string? Aciklama { get; set; }
    public DateTime? KayitTarihi { get; set; }
    public string? KayitYapanKullanici { get; set; }
    public DateTime? DuzenlemeTarihi { get; set; }
    public string? DuzenlemeYapanKullanici { get; set; }
    public bool? Silindi { get; set; }
    public string? SilenKullanici { get; set; }
    public DateTime? SilinenTarih { get; set; }
    public int? UstID { get; set; }
    public string? Baglanti { get; set; }
}
