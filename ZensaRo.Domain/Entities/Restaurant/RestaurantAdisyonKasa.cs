/*
 * Maps RestaurantAdisyonKasa table rows carrying AdisyonNo, Tur and an optional decimal Tutar;
 * property names double as column names.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace ZensaRo.Domain.Entities.Restaurant
{
    [Table("RestaurantAdisyonKasa")]
    public class RestaurantAdisyonKasa
    {
        public string? AdisyonNo { get; set; }
        public string? Tur { get; set; }
        public decimal? Tutar { get; set; }
    }
}
