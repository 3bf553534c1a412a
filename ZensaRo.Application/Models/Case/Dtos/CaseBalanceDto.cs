/*
 * English-named counterpart of KasaBakiye, with the same six properties in the same order. Each
 * amount is a nullable decimal, so a missing figure reads null, not zero.
 */
namespace ZensaRo.Application.Models.Case.Dtos;


public class CaseBalanceDto
{
    public string Currency { get; set; }          // Para Birimi
    public string CurrencyType { get; set; }         // Para Cinsi
    public decimal? Debit { get; set; }              // Borç
    public decimal? Credit { get; set; }             // Alacak
    public decimal? Balance { get; set; }            // Bakiye
    public decimal? OpeningBalance { get; set; }     // Devir
}
