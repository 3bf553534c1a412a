/*
 * Permission row in the Yetkilendirme table that names the user, company, branch code and module
 * as text, with Yetki as the grant flag.
 */
using ZensaRo.Domain.Interfaces;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace ZensaRo.Domain.Entities.Flap
{
    [Table("Yetkilendirme")]
    public class Yetkilendirme : IEntity
    {
        [Key]
        public int ID { get; set; }

        [StringLength(50)]
        public string? Kullanici { get; set; }

        [StringLength(50)]
        public string? Sirket { get; set; }

        [StringLength(50)]
        public string? SubeKodu { get; set; }

        [StringLength(150)]
        public string? Modul { get; set; }

        /// <summary>
        /// Non-nullable, so a row whose flag is never set reads as false.
        /// </summary>
        public bool Yetki { get; set; }

        [StringLength(200)]
        public string? Aciklama { get; set; }
    }
}
