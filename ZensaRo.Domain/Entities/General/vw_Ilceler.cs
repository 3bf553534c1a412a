/*
 * District row that derives from Entity and names its city and country as text rather than by ID.
 */
using ZensaRo.Domain.Abstractions;

namespace ZensaRo.Domain.Entities.General
{
    public class vw_Ilceler : Entity
    {
        public int? IlceID { get; set; }
        public string? IlceIsim { get; set; }
        public string? SehirIsim { get; set; }
        public string? Ulke { get; set; }
        public string? UlkeKod { get; set; }
    }
}
