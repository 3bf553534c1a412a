/*
 * One return-document link of an invoice (FaturaIadeBilgileri table): document number and date.
 */
namespace ZensaRo.Domain.Entities.Invoice;

public class FaturaIadeBilgileri
{
    public int? ID { get; set; }
    public string? FaturaNo { get; set; }
    public DateTime? FaturaTarihi { get; set; }
}
