/*
 * Carries one bank account's details as strings plus a nullable ID, so the IBAN and account number
 * are not format-checked here.
 */
namespace ZensaRo.Domain.Entities.Settings
{
    public class BankAccountsFullDto
    {
        public int? ID { get; set; }
        public string BankName { get; set; }
        public string BranchName { get; set; }
        public string AccountCode { get; set; }
        public string AccountNumber { get; set; }
        public string IBAN { get; set; }
        public string AccountName { get; set; }
        public string CurrencyType { get; set; }
    }
}
