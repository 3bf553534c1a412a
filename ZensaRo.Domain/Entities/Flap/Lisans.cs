/*
 * Lisans maps to the Lisans table as a code with up to three free values. LisansYetki is a plain
 * set of per-module flags with no table or key attribute and no link to Lisans in the shown code.
 */
using ZensaRo.Domain.Interfaces;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace ZensaRo.Domain.Entities.Flap
{
    [Table("Lisans")]
    public class Lisans : IEntity
    {
        public int ID { get; set; }

        [StringLength(500)]
        public string? Kod { get; set; }
        /// <summary>
        /// Deger, Deger2 and Deger3 have no length limit, while Kod is capped at 500.
        /// </summary>
        public string? Deger { get; set; }
        public string? Deger2 { get; set; }
        public string? Deger3 { get; set; }
    }

    /// <summary>
    /// Every flag is a non-nullable bool that defaults to false, so a newly created instance grants
    /// no module until its flags are set.
    /// </summary>
    public class LisansYetki
    {
        public bool Stok { get; set; }
        public bool Sayim { get; set; }
        public bool Etiket { get; set; }
        public bool Seri { get; set; }
        public bool Depo { get; set; }
        public bool Cari { get; set; }
        public bool Kasa { get; set; }
        public bool Fatura { get; set; }
        public bool Irsaliye { get; set; }
        public bool Hizmet { get; set; }
        public bool CekSenet { get; set; }
        public bool Banka { get; set; }
        public bool Doviz { get; set; }
        public bool HizliSatis { get; set; }
        public bool Restaurant { get; set; }
        public bool Servis { get; set; }
        public bool Siparis { get; set; }
        public bool TalepTeklif { get; set; }
        public bool YazarKasa { get; set; }
        public bool Uretim { get; set; }
        public bool YemekSepeti { get; set; }
        public bool GetirYemek { get; set; }
        public bool TrendyolYemek { get; set; }
        public bool RenkBeden { get; set; }
        public bool Taksit { get; set; }
        public bool EFatura { get; set; }
        public bool RestaurantPDA { get; set; }
        public bool EFaturaIceriAktarma { get; set; }
    }
}
