/*
 * The delivery customer fields of one invoice.
 */
namespace ZensaRo.Domain.Entities.Invoice;

/// <summary>
/// Its eight string members share names and types with the TeslimCari* members of FaturaAG and both
/// view classes, none of which has TeslimCariID.
/// </summary>
public class FaturaTeslimCariDto
{
    public int? TeslimCariID { get; set; }
    public string? TeslimCariKod { get; set; }
    public string? TeslimCariIsim { get; set; }
    public string? TeslimCariAdres { get; set; }
    public string? TeslimCariIlce { get; set; }
    public string? TeslimCariIl { get; set; }
    public string? TeslimCariUlke { get; set; }
    public string? TeslimCariTelefon { get; set; }
    public string? TeslimCariCepTelefonu { get; set; }
}
