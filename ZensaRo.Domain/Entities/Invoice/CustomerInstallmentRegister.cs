/*
 * A plan header that holds a list of CustomerInstallmentLine entries. Each line's non-nullable
 * Date, Amount, InstallmentID and DueDate fall to DateTime.MinValue or 0 when not set.
 */
namespace ZensaRo.Domain.Entities.Invoice
{
    public class CustomerInstallmentLine
    {
        public DateTime Date { get; set; }
        public decimal Amount { get; set; }
        public string? Description { get; set; }
        public string? CreatedByUser { get; set; }
        public int InstallmentID { get; set; }
        public DateTime DueDate { get; set; }
        public string? InstallmentType { get; set; }
    }
    public class CustomerInstallmentRegister
    {
        public int InvoiceID { get; set; }
        public int CustomerID { get; set; }
        public string CreatedByUser { get; set; }
        public string DocumentNumber { get; set; } = "";
        /// <summary>
        /// Taken from the local clock when each instance is constructed, unless assigned.
        /// </summary>
        public DateTime InstallmentStartDate { get; set; } = DateTime.Now;
        public string Type { get; set; } = "Fatura";
        /// <summary>
        /// Defaults to -1, not 0, when left unset.
        /// </summary>
        public int GuarantorCustomerID { get; set; } = -1;
        /// <summary>
        /// Has no initializer, so it is null until assigned and must be checked before iterating.
        /// </summary>
        public List<CustomerInstallmentLine> customerInstallmentLines { get; set; }
    }
}
