/*
 * One additional deduction row of an invoice (FaturaEkKesintiler table).
 */
namespace ZensaRo.Domain.Entities.Invoice;

public class FaturaEkKesintiler
{
    public int? FaturaID { get; set; }
    public int? GrupKodID { get; set; }
    public decimal? Tutar { get; set; }
}
