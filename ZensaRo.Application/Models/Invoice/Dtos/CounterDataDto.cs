/*
 * Pairs an optional Title with a DocumentNumber string.
 */
namespace ZensaRo.Application.Models.Invoice.Dtos;

public class CounterDataDto
{
    public string? Title { get; set; }

    public string? DocumentNumber { get; set; }
}
