/*
 * Holds one summary row with a code, name, amount and two text classifiers, all nullable.
 */
namespace ZensaRo.Application.Models.PrintAndDesignSettings.Entity;

public class KapaliFatura
{
    public string? Kod { get; set; }
    public string? Isim { get; set; }
    public decimal? Tutar { get; set; }
    public string? Tur { get; set; }
    public string? Tip { get; set; }
}
