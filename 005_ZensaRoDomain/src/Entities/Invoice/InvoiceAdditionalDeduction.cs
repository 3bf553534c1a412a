namespace ZensaRo.Domain.Entities.Invoice;

public class InvoiceAdditionalDeduction
{
}
