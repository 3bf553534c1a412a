/*
 * One cheque or promissory note movement as the cheque/note list report reads it.
 */
namespace ZensaRo.Domain.Entities.Case;

public class Cekler
{
    public char? HareketTipi { get; set; }
    public char? EvrakTipi { get; set; }
    public string? BordroNo { get; set; }
    public string? CariIsmi { get; set; }
    public string? KasadakiYeri { get; set; }
    public string? CekSenetDurumu { get; set; }
    public decimal? Tutar { get; set; }
    public DateTime? Vade { get; set; }
    public DateTime? KayitTarihi { get; set; }
    public bool? Silindi { get; set; }
}
