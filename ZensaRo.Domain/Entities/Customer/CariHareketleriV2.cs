/*
 * Flat row that joins account movement fields with the full customer record: codes, address, tax
 * and identity data, group codes, contact details and risk settings. It also holds the AnaCari and
 * DagitimCari accounts and the GibBelge and ETTN fields. It has no Table attribute, and Bakiye is
 * excluded from mapping. Several types differ from CariHareketleri: the ID and Kur are
 * non-nullable, while Silindi is nullable, so copying between the two needs null handling.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace ZensaRo.Domain.Entities.Customer
{
    public class CariHareketleriV2
    {
        public int CariHareketleriID { get; set; }
        public int? SubeID { get; set; }
        public int? CariID { get; set; }
        public DateTime? Tarih { get; set; }
        public DateTime? VadeTarihi { get; set; }
        public string? FisNo { get; set; }
        public string? HareketTipi { get; set; }
        public string? BA { get; set; }
        public decimal? Borc { get; set; }
        public decimal? Alacak { get; set; }
        /// <summary>
        /// Excluded from mapping, so it holds no stored value and stays null unless code sets it.
        /// </summary>
        [NotMapped]
        public decimal? Bakiye { get; set; }
        public decimal? DovizBorc { get; set; }
        public decimal? DovizAlacak { get; set; }
        /// <summary>
        /// Non-nullable, so it cannot hold a null rate and starts at 0.
        /// </summary>
        public decimal Kur { get; set; }
        public int? DovizID { get; set; }
        public string? Aciklama { get; set; }
        public string? RestaurantAciklama { get; set; }
        public DateTime? KayitTarihi { get; set; }
        public string? KayitYapanKullanici { get; set; }
        public DateTime? DuzenlemeTarihi { get; set; }
        public string? DuzenlemeYapanKullanici { get; set; }
        /// <summary>
        /// Nullable here, so it has three states: true, false or unset.
        /// </summary>
        public bool? Silindi { get; set; }
        public int? UstID { get; set; }
        public string? Baglanti { get; set; }
        public string? GuidID { get; set; }
        public string? RefNo { get; set; }
        public string? Tip { get; set; }
        public bool? Durum { get; set; }
        public DateTime? CariKayitTarihi { get; set; }
        public string? CariKod { get; set; }
        public string? CariIsim { get; set; }
        public string? Adres { get; set; }
        public string? Ilce { get; set; }
        public string? Il { get; set; }
        public string? Ulke { get; set; }
        public string? Bolge { get; set; }
        public string? VergiDairesi { get; set; }
        public string? VergiNumarasi { get; set; }
        public string? TCKimlikNo { get; set; }
        public string? PostaKodu { get; set; }
        public bool? Alici { get; set; }
        public bool? Satici { get; set; }
        public bool? Personel { get; set; }
        /// <summary>
        /// The six group code strings pair with GrupKodu1ID to GrupKodu6ID below; nothing here
        /// keeps each text in step with its ID.
        /// </summary>
        public string? GrupKodu1 { get; set; }
        public string? GrupKodu2 { get; set; }
        public string? GrupKodu3 { get; set; }
        public string? GrupKodu4 { get; set; }
        public string? GrupKodu5 { get; set; }
        public string? GrupKodu6 { get; set; }
        public string? DovizCinsi { get; set; }
        public string? Telefon1 { get; set; }
        public string? Telefon2 { get; set; }
        public string? EMail { get; set; }
        public string? Faks { get; set; }
        public string? CepTelefonu { get; set; }
        public string? WebSite { get; set; }
        public string? HesapTuru { get; set; }
        public bool? Kilitli { get; set; }
        public string? KilitAciklamasi { get; set; }
        /// <summary>
        /// Iskonto1 and ListeFiyat are double while the amounts are decimal, so combining them
        /// needs an explicit cast in C#.
        /// </summary>
        public double? Iskonto1 { get; set; }
        public int? VadeGunu { get; set; }
        public double? ListeFiyat { get; set; }
        public string? Aciklama1 { get; set; }
        public string? Aciklama2 { get; set; }
        public string? Aciklama3 { get; set; }
        public string? Aciklama4 { get; set; }
        public string? Aciklama5 { get; set; }
        public string? Aciklama6 { get; set; }
        /// <summary>
        /// The AnaCari and DagitimCari accounts each appear as a code and a name here, and as an ID
        /// a few lines below.
        /// </summary>
        public string? AnaCariKod { get; set; }
        public string? AnaCariIsim { get; set; }
        public string? DagitimCariKod { get; set; }
        public string? DagitimCariIsim { get; set; }
        public int? AnaCariID { get; set; }
        public int? DagitimCariID { get; set; }
        public int? GrupKodu1ID { get; set; }
        public int? GrupKodu2ID { get; set; }
        public int? GrupKodu3ID { get; set; }
        public int? GrupKodu4ID { get; set; }
        public int? GrupKodu5ID { get; set; }
        public int? GrupKodu6ID { get; set; }
        /// <summary>
        /// KrediAsimindaUyar, CekSenetRiski and RiskLimiti are all nullable, so an unset limit
        /// stays null rather than 0.
        /// </summary>
        public bool? KrediAsimindaUyar { get; set; }
        public bool? CekSenetRiski { get; set; }
        public decimal? RiskLimiti { get; set; }
        public string? CuzdanTipi { get; set; }
        public string? CuzdanSeri { get; set; }
        public string? SeriNo { get; set; }
        /// <summary>
        /// The fields from here to VerilisNedeni are free text, except DogumTarihi, which is a
        /// nullable date.
        /// </summary>
        public string? NufusTCKimlikNo { get; set; }
        public string? BabaAdi { get; set; }
        public string? AnaAdi { get; set; }
        public string? DogumYeri { get; set; }
        public DateTime? DogumTarihi { get; set; }
        public string? MedeniHali { get; set; }
        public string? Uyrugu { get; set; }
        public string? Cinsiyeti { get; set; }
        public string? NufusIlce { get; set; }
        public string? NufusIl { get; set; }
        public string? MahalleKoy { get; set; }
        public string? CiltNo { get; set; }
        public string? AileSiraNo { get; set; }
        public string? NufusDairesi { get; set; }
        public string? VerilisNedeni { get; set; }
        public bool? DovizHareketineIsle { get; set; }
        /// <summary>
        /// GrupKod and GrupIsim are separate from the six numbered group codes above.
        /// </summary>
        public string? GrupKod { get; set; }
        public string? GrupIsim { get; set; }
        /// <summary>
        /// GibBelge through ETTN are nullable strings with no length limit or mapping attribute.
        /// </summary>
        public string? GibBelge { get; set; }
        public string? GibBelgeNo { get; set; }
        public string? GibBelgeTipi { get; set; }
        public string? GibBelgeTuru { get; set; }
        public string? ETTN { get; set; }
    }
}
