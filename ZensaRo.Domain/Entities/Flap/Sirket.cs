/*
 * Sirket maps to the Sirket table and holds company identity, tax, address, phone, bank and
 * contact text, each capped by StringLength, plus an active flag, a logo image and a year. Sube
 * holds a branch with its own address and phones. It points to its company only through SirketID;
 * neither class holds a reference to the other.
 */
using ZensaRo.Domain.Interfaces;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace ZensaRo.Domain.Entities.Flap
{
    [Table("Sirket")]
    public class Sirket : IEntity
    {
        public int ID { get; set; }

        /// <summary>
        /// At most 30 characters here, while Kullanici.SirketKodu allows 50, so longer codes cannot
        /// be stored in this column.
        /// </summary>
        [StringLength(30)]
        public string? SirketKodu { get; set; }

        [StringLength(1000)]
        public string? SirketAdi { get; set; }

        [StringLength(50)]
        public string? VergiDairesi { get; set; }

        [StringLength(50)]
        public string? VergiNumarasi { get; set; }

        [StringLength(50)]
        public string? Il { get; set; }

        [StringLength(50)]
        public string? Ilce { get; set; }

        [StringLength(50)]
        public string? Ulke { get; set; }

        [StringLength(1000)]
        public string? Adres { get; set; }

        [StringLength(40)]
        public string? Telefon1 { get; set; }

        [StringLength(40)]
        public string? Telefon2 { get; set; }

        [StringLength(40)]
        public string? Telefon3 { get; set; }

        [StringLength(40)]
        public string? Faks { get; set; }

        public DateTime? KurulusTarihi { get; set; }

        public DateTime? KayitTarihi { get; set; }

        [StringLength(250)]
        public string? BankaHesap1 { get; set; }

        [StringLength(250)]
        public string? BankaHesap2 { get; set; }

        [StringLength(250)]
        public string? BankaHesap3 { get; set; }

        [StringLength(250)]
        public string? BankaHesap4 { get; set; }

        [StringLength(250)]
        public string? EMail { get; set; }

        [StringLength(250)]
        public string? WebAdres { get; set; }

        [StringLength(40)]
        public string? YetkiliTelefon1 { get; set; }

        [StringLength(40)]
        public string? YetkiliTelefon2 { get; set; }

        [StringLength(40)]
        public string? YetkiliTelefon3 { get; set; }

        /// <summary>
        /// Nullable, so a company can be active, inactive or unset.
        /// </summary>
        public bool? Aktif { get; set; }

        [Column(TypeName = "image")]
        public byte[]? Resim { get; set; }

        /// <summary>
        /// Nullable here but non-nullable in vw_Sirketler.
        /// </summary>
        public int? Yil { get; set; }
    }

    /// <summary>
    /// Has no Table or Key attribute, unlike Sirket.
    /// </summary>
    public class Sube : IEntity
    {
        public int SubelerID { get; set; }
        public bool? Aktif { get; set; }
        public int? SirketID { get; set; }
        /// <summary>
        /// An int here, while Yetkilendirme keeps SubeKodu as a string, so matching the two needs a
        /// conversion.
        /// </summary>
        public int? SubeKodu { get; set; }
        public string? SubeAdi { get; set; }
        public string? Yetkilisi { get; set; }
        public string? Adres { get; set; }
        public string? Il { get; set; }
        public string? Ilce { get; set; }
        public string? Ulke { get; set; }
        public string? Telefon1 { get; set; }
        public string? Telefon2 { get; set; }
        public string? Faks { get; set; }
    }
}
