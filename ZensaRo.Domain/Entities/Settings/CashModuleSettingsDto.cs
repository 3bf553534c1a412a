/*
 * Holds cash module preferences, with the decimal settings kept as strings, so code that uses them
 * as digit counts must parse them first.
 */
namespace ZensaRo.Domain.Entities.Settings
{
    public class CashModuleSettingsDto
    {
        public bool? CashTransaction_AdjustOpeningTransactions { get; set; }
        public string CashTransaction_Decimal { get; set; }
        public string CashTransaction_DecimalPrice { get; set; }
        public string Cash_DefaultCash { get; set; }
        public string Cash_Decimal { get; set; }
        public string Cash_DecimalPrice { get; set; }
    }
}
