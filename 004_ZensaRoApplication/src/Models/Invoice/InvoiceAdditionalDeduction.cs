/*
 * One extra deduction of an invoice, stored as a FaturaEkKesintiler row (FaturaID, GrupKodID, Tutar).
 */
namespace ZensaRo.Domain.Entities.Invoice;

public class InvoiceAdditionalDeduction
{
    public int InvoiceId { get; set; }
    public int GroupCodeId { get; set; }
    public decimal Amount { get; set; }
}
