/*
 * Installment interest rate, day count and a lock setting, all kept as text.
 */
namespace ZensaRo.Domain.Entities.Settings
{
    public class InstallmentSettingsDto
    {
        public string InstallmentInterestRate { get; set; }
        public string InstallmentInterestDay { get; set; }
        public string LockCustomerAfterAttorneyProcess { get; set; }
    }
}
