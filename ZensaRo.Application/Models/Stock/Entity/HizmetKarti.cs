/*
 * Holds one service card row made of many independent columns: codes, group ids, Kdv, Oiv, Otv and
 * Iskonto values, limit and balance flags, serial options, Aciklama texts, audit columns, and
 * HizmetFiyat with its currency. StokID is a plain int and reads 0 when not assigned, while every
 * other property is nullable, so unset database columns come back as null. The last three price
 * properties are kept out of the EF Core model and carry values only in memory.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace ZensaRo.Application.Models.Stock.Entity
{
    public class HizmetKarti
    {
        public int StokID { get; set; }
        public bool? Durumu { get; set; }
        public DateTime? KayitTarihi { get; set; }
        public string? StokKod { get; set; }
        public string? StokIsim { get; set; }
        public string? Barkod { get; set; }
        public string? OlcuBirimi { get; set; }
        public int? GrupKodu1ID { get; set; }
        public int? GrupKodu2ID { get; set; }
        public int? GrupKodu3ID { get; set; }
        public int? GrupKodu4ID { get; set; }
        public int? GrupKodu5ID { get; set; }
        public int? GrupKodu6ID { get; set; }
        public decimal? KdvAlis { get; set; }
        public decimal? KdvSatis { get; set; }
        public decimal? Oiv { get; set; }
        public decimal? Otv { get; set; }
        public decimal? OtvFiyat { get; set; }

        /// <summary>
        /// TevkifatPay and TevkifatPayda are separate nullable ints, and nothing in the class ties
        /// them together. If they are divided, a null operand yields null, a zero TevkifatPayda
        /// throws DivideByZeroException, and 1 / 2 truncates to 0 unless cast to decimal first.
        /// </summary>
        public int? TevkifatPay { get; set; }
        public int? TevkifatPayda { get; set; }

        public decimal? IskontoAlis1 { get; set; }
        public decimal? IskontoAlis2 { get; set; }
        public decimal? IskontoAlis3 { get; set; }
        public decimal? IskontoAlis4 { get; set; }
        public decimal? IskontoSatis1 { get; set; }
        public decimal? IskontoSatis2 { get; set; }
        public decimal? IskontoSatis3 { get; set; }
        public decimal? IskontoSatis4 { get; set; }
        public int? VadeGunu { get; set; }
        public decimal? MinimumStok { get; set; }
        public decimal? MaxsimumStok { get; set; }
        /// <summary>
        /// These five flags are independent bool? values. A test like LimitUyarisi == true treats
        /// null as off, while LimitUyarisi.Value throws when the flag is null.
        /// </summary>
        public bool? LimitUyarisi { get; set; }
        public bool? LimitDisindaIslemiDurdur { get; set; }
        public bool? EksiBakiyeUyarisi { get; set; }
        public bool? EksiBakiyedeIslemiDurdur { get; set; }
        public bool? StokKilitle { get; set; }
        public int? DepoID { get; set; }
        public string? SeriOnDeger { get; set; }
        public bool? GiristeSeriKullan { get; set; }
        public bool? CikistaSeriKullan { get; set; }
        public string? UreticiKodu { get; set; }
        public string? StokBilgi { get; set; }
        public string? Aciklama1 { get; set; }
        public string? Aciklama2 { get; set; }
        public string? Aciklama3 { get; set; }
        public string? Aciklama4 { get; set; }
        public int? UreticiFirmaID { get; set; }
        public int? MarkaID { get; set; }
        public int? ModelID { get; set; }
        public int? RenkID { get; set; }
        public int? BedenID { get; set; }
        public int? KaliteID { get; set; }
        /// <summary>
        /// HizmetFiyat and HizmetDovizFiyat sit beside HizmetDovizID and, further down,
        /// HizmetDovizBirim. Nothing here converts one price into the other or checks that the id
        /// and HizmetDovizBirim agree.
        /// </summary>
        public decimal? HizmetFiyat { get; set; }
        public decimal? HizmetDovizFiyat { get; set; }
        public int? HizmetDovizID { get; set; }
        public bool? Hizmet { get; set; }
        public string? KayitYapanKullanici { get; set; }
        public string? DuzenlemeYapanKullanici { get; set; }
        public DateTime? DuzenlemeTarihi { get; set; }
        /// <summary>
        /// Silindi, SilenKullanici and SilinenTarih are set independently, so the class does not
        /// stamp the user or the date when Silindi changes.
        /// </summary>
        public bool? Silindi { get; set; }
        public string? SilenKullanici { get; set; }
        public DateTime? SilinenTarih { get; set; }
        public bool? Degistirildi { get; set; }
        public int? AnaStokID { get; set; }
        public string? TemelBirim { get; set; }
        public bool? TeraziUrunu { get; set; }
        public int? VarsayilanDepo { get; set; }
        public decimal? MinFiyat { get; set; }
        public byte[]? ModelDataTable { get; set; }
        public bool? FiyatTipi { get; set; }
        public string? BoyutGrupKodu { get; set; }
        public Guid? Boyut_Guid { get; set; }
        public bool? ReceteAnaMamulu { get; set; }
        public bool? Menu { get; set; }
        public string? KaloriDegeri { get; set; }
        public string? PisirilmeSuresi { get; set; }
        public string? AlerjenUyarisi { get; set; }
        public int? UretimYeriID { get; set; }
        public bool? YerliUretim { get; set; }
        public int? PlasiyerOrani { get; set; }
        public string? IstisnaAciklama { get; set; }
        public string? TevkifatKodu { get; set; }
        public string? OTVKodu { get; set; }
        public string? OIVKodu { get; set; }
        public string? GlobalOlcuBirimKodu { get; set; }
        public string? IstisnaKodu { get; set; }
        public string? GTIPNo { get; set; }
        public decimal? OzgulKutle { get; set; }
        public string? GrupKod1 { get; set; }
        public string? GrupKod2 { get; set; }
        public string? GrupKod3 { get; set; }
        public string? GrupKod4 { get; set; }
        public string? GrupKod5 { get; set; }
        public string? HizmetDovizBirim { get; set; }

        /// <summary>
        /// NotMapped keeps AlisFiyat1, SatisFiyat1 and SatisFiyat2 out of the EF Core model. They
        /// are never read from or written to a column and stay null after a query until code fills
        /// them.
        /// </summary>
        [NotMapped]
        public decimal? AlisFiyat1 { get; set; }
        [NotMapped]
        public decimal? SatisFiyat1 { get; set; }
        [NotMapped]
        public decimal? SatisFiyat2 { get; set; }
    }
}
