/*
 * User record that data annotations map to the Kullanici table: ID is the key, every text field is
 * capped by StringLength, and the picture goes into an image column. It is tied to a company
 * through the SirketKodu string, not through an ID.
 */
using ZensaRo.Domain.Interfaces;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace ZensaRo.Domain.Entities.Flap
{
    [Table("Kullanici")]
    public class Kullanici : IEntity
    {
        [Key] 
        public int ID { get; set; }

        [StringLength(50)] 
        public string Adi { get; set; }

        [StringLength(50)] 
        public string Soyadi { get; set; }

        [StringLength(50)] 
        public string KullaniciAdi { get; set; }

        [StringLength(50)] 
        public string Parola { get; set; }

        [StringLength(50)] 
        public string Departman { get; set; }

        [StringLength(150)] 
        public string CepTelefonu { get; set; }

        [StringLength(100)] 
        public string EMail { get; set; }

        [StringLength(250)] 
        public string Aciklama { get; set; }

        [StringLength(100)] 
        public string DahiliNo { get; set; }

        [StringLength(50)] 
        public string SirketKodu { get; set; }

        public DateTime? KayitTarihi { get; set; }

        [Column(TypeName = "image")] 
        public byte[]? Resim { get; set; }

        public bool? Aktif { get; set; }

        /// <summary>
        /// Excluded from mapping, so it is never stored; every instance starts with "1" until code
        /// sets it.
        /// </summary>
        [NotMapped] 
        public string SubeId { get; set; } = "1";
    }
}
