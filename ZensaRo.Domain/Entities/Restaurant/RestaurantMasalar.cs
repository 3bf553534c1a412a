/*
 * Maps one row of the RestaurantMasalar table; MasaAdi and Tip are non-nullable strings with no
 * initializer, so they are null until set.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace ZensaRo.Domain.Entities.Restaurant;

[Table("RestaurantMasalar")]
public class RestaurantMasalar
{
    public int ID { get; set; }
    public string MasaAdi { get; set; }
    public int? GrupKodID { get; set; }
    public string Tip { get; set; }
}
