/*
 * Declares CekSenetIslemler, a flat set of nullable properties. Its CekSenetID is int? like
 * CekSenet.ID, and nothing here stops several entries from holding the same value. Sil is a
 * string, not bool?.
 */
namespace ZensaRo.Application.Models.Case.Entity
{
    public class CekSenetIslemler
    {
        public int? ID { get; set; }

        public int? CekSenetID { get; set; }

        public string EvrakDurumu { get; set; }

        public DateTime? IslemTarihi { get; set; }

        public string Kod { get; set; }

        public string Isim { get; set; }

        public string BordroNo { get; set; }

        public string Aciklama { get; set; }

        public DateTime? KayitTarihi { get; set; }

        public string KayitYapanKullanici { get; set; }

        public string Sil { get; set; }
    }
}
