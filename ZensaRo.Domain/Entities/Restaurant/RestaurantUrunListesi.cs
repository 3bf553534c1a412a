/*
 * Maps rows of the RestaurantUrunListesi table; both ids are nullable, so either may be absent.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace ZensaRo.Domain.Entities.Restaurant;

[Table("RestaurantUrunListesi")]
public class RestaurantUrunListesi
{
    public int? UrunID { get; set; }
    public int? KategoriID { get; set; }
}
