/*
 * A title and document number pair, both nullable strings.
 */
namespace ZensaRo.Application.Models.Invoice.Entity
{
    public class SayacVeri
    {
        public string? Baslik { get; set; }
        public string? BelgeNo { get; set; }
    }
}
