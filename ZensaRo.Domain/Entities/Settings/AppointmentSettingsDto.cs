/*
 * Holds appointment preferences entirely as strings, even values named as rates, statuses and
 * decimal counts. Any number or flag must be parsed by the reader, and parsing can fail on
 * malformed text.
 */
namespace ZensaRo.Domain.Entities.Settings
{
    public class AppointmentSettingsDto
    {
        public string DefaultProductBrand { get; set; }

        public string DefaultReceiptStatus { get; set; }

        public string DefaultReceiptStatusList { get; set; }

        public string VatRate { get; set; }

        public string VatStatus { get; set; }

        public string DisableStockPriceChange { get; set; }

        public string UseDefaultAppointmentDate { get; set; }

        public string DecimalCount { get; set; }

        public string DecimalPriceCount { get; set; }
    }
}
