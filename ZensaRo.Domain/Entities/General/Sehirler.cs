/*
 * City row that derives from Entity, holding a code, a name, a phone code and a country code, all
 * nullable including the ID.
 */
using ZensaRo.Domain.Abstractions;

namespace ZensaRo.Domain.Entities.General
{
    public class Sehirler : Entity
    {
        public int? SehirlerID { get; set; }
        public string? SehirKod { get; set; }
        public string? SehirIsim { get; set; }
        public string? TelefonKodu { get; set; }
        public string? UlkeKodu { get; set; }
    }
}
