/*
 * Bank account row for a customer, with bank, branch, IBAN, account number, SWIFT code and
 * currency ID.
 */
using System.ComponentModel.DataAnnotations;

namespace ZensaRo.Domain.Entities.Customer
{
    public class CariBankaHesaplari : Abstractions.Entity
    {
        /// <summary>
        /// The key is a nullable int, so a new unsaved row can hold null here.
        /// </summary>
        [Key]
        public int? CariBankaHesaplariID { get; set; }
        public int? CariID { get; set; }
        public string? BankaAdi { get; set; }
        public string? SubeAdi { get; set; }
        public string? IbanNo { get; set; }
        public string? HesapNumarasi { get; set; }
        public string? SwiftKodu { get; set; }
        public int? DovizID { get; set; }
        public string? CariKodu { get; set; }
        public string? CariIsim { get; set; }
    }
}
