/*
 * One VAT breakdown row of an invoice, written through p_fat_KdvKaydet.
 */
namespace ZensaRo.Application.Models.Invoice.Entity;

public class VatDetail
{
    public int ID { get; set; }
    public decimal VatRate { get; set; }
    public decimal BaseAmount { get; set; }
    public decimal VatAmount { get; set; }
    public decimal WithholdingAmount { get; set; }
    public decimal AccruedVat { get; set; }
}
