/*
 * Setting row in the Parametreler table, keyed by ParametreID and scoped by an optional branch and
 * user name; the name is capped at 100 characters and the value at 150.
 */
using ZensaRo.Domain.Interfaces;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace ZensaRo.Domain.Entities.Flap
{
    [Table("Parametreler")]
    public class Parametreler : IEntity
    {
        [Key]
        public int ParametreID { get; set; }

        /// <summary>
        /// Nullable, so a row can carry no branch at all.
        /// </summary>
        public int? SubeID { get; set; }

        [StringLength(100)]
        public string? ParametreAdi { get; set; }

        [StringLength(150)]
        public string? Deger { get; set; }

        [StringLength(50)]
        public string? Modul { get; set; }

        public DateTime? KayitZamani { get; set; }

        [StringLength(100)]
        public string? KullaniciAdi { get; set; }
    }
}
