/*
 * Links a CariID to a Kefil_Id under its own Id; all three are nullable.
 */
namespace ZensaRo.Domain.Entities.Customer
{
    public class CariKefil
    {
        public int? Id { get; set; }
        public int? CariID { get; set; }
        public int? Kefil_Id { get; set; }
    }
}
