/*
 * Describes a counter by id, type and serial, with DocumentNumber kept as text.
 */
namespace ZensaRo.Application.Models.Invoice.Dtos;

public class CounterDto
{
    public int? CounterID { get; set; }

    /// <summary>
    /// DocumentNumber is a string, so leading zeros and letters survive.
    /// </summary>
    public string? DocumentNumber { get; set; }

    public string? Type { get; set; }

    public string? Serial { get; set; }
}
