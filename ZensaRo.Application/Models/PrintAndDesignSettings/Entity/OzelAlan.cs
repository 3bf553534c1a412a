/*
 * Wraps a single nullable string in the DinamikAlan property.
 */
namespace ZensaRo.Application.Models.PrintAndDesignSettings.Entity;

public class OzelAlan
{
    public string? DinamikAlan { get; set; }
}
