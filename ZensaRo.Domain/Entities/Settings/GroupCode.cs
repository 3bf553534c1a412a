/*
 * A group code row with an optional numeric ID, a code and a display name.
 */
namespace ZensaRo.Domain.Entities.Settings
{
    public class GroupCode
    {
        public int? GroupCodeID { get; set; }
        public string? Code { get; set; }
        public string? Name { get; set; }
    }
}
