/*
 * One additional deduction sent with an invoice: the invoice, the deduction's group code and the
 * amount, stored as a FaturaEkKesintiler row.
 */
namespace ZensaRo.Domain.Entities.Invoice;

public class InvoiceAdditionalDeduction
{
    public int InvoiceId { get; set; }
    public int GroupCodeId { get; set; }
    public decimal Amount { get; set; }
}
