/*
 * Holds the printer names found by the handler; the list starts empty rather than null.
 */
namespace ZensaRo.Application.Features.PrintAndDesignSettings.GetInstalledPrinters;

public class GetInstalledPrintersResponse
{
    public List<string> Printers { get; set; } = new();
}
