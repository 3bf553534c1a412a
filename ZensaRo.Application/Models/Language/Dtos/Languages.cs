/*
 * Has the same shape as Diller with English names. Here the strings are nullable reference types,
 * while Id stays a non-null int that defaults to 0.
 */
namespace ZensaRo.Application.Models.Language.Dtos
{
    public class Languages
    {
        public int Id { get; set; }
        public string? Module { get; set; }
        public string? Key { get; set; }
        public string? Value { get; set; }
        public string? Language { get; set; }
        public string? DefaultValue { get; set; }
    }
}
