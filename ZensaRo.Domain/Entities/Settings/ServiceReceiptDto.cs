/*
 * A service receipt entry with a code, a name, an SMS flag and a color as text.
 */
namespace ZensaRo.Domain.Entities.Settings
{
    public class ServiceReceiptDto
    {
        public int? Id { get; set; }
        public string? Code { get; set; }
        public string? Name { get; set; }
        public bool? SendSms { get; set; }
        public string? Color { get; set; }
    }
}
