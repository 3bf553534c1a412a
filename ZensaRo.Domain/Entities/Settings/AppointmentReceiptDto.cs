/*
 * Describes one appointment receipt entry by a nullable id, code, name and color string.
 */
namespace ZensaRo.Domain.Entities.Settings
{
    public class AppointmentReceiptDto
    {
        public int? Id { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
        public string Color { get; set; }
    }
}
