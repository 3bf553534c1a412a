/*
 * Currency row with a code, a name, an ordering, a selection flag, and nullable buy and sell
 * rates; Silindi is an int here rather than a bool.
 */
namespace ZensaRo.Domain.Entities.General
{
    public class Dovizler
    {
        public int DovizID {get; set;}
        public string? DovizKod {get; set;}
        public string? DovizIsim {get; set;}
        public int? Sira {get; set;}
        public bool? Sec {get; set;}
        public int? Silindi {get; set;}
        public decimal? Alis {get; set;}
        public decimal? Satis {get; set;}
    }
}
