/*
 * Links a group code to a dynamic stock name under an integer ID.
 */
namespace ZensaRo.Domain.Entities.Settings
{
    public class DynamicStockNameDto
    {
        public int ID { get; set; }
        public string? GroupCode { get; set; }
        public string? DynamicName { get; set; }
    }
}
