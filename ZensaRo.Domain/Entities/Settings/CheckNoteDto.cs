/*
 * Holds two decimal settings as strings, each null when unset.
 */
namespace ZensaRo.Domain.Entities.Settings
{
    public class CheckNoteDto
    {
        public string DecimalValue { get; set; }
        public string DecimalPrice { get; set; }
    }
}
