/*
 * Wide list-row model for stock records. Unlike vw_Stoklar, it adds purchase and sale price slots,
 * warehouse, unit, service-price and tax-code fields, but keeps only ids for groups, brand and
 * model and none of their text. Every value except StokID is nullable, and string? marks text that
 * may be absent. StokBirimler is marked NotMapped, so a data-annotation-aware mapper skips it. It
 * has no initializer and stays null until code assigns a list, so callers must create the list
 * before adding to it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using ZensaRo.Application.Models.Stock.Entity;

namespace ZensaRo.Domain.Entities.Stock
{
    public class vw_StoklarListesi
    {
        /// <summary>
        /// StokID is a plain int, so an unset instance reports 0 rather than null, unlike the
        /// nullable StokID in vw_Stoklar. That 0 cannot be told apart from a real key of 0.
        /// </summary>
        public int  StokID { get; set; }
        public bool? Durumu { get; set; }
        public DateTime? KayitTarihi { get; set; }
        public string? StokKod { get; set; }
        public string? StokIsim { get; set; }
        public string? Barkod { get; set; }
        public string? OlcuBirimi { get; set; }
        /// <summary>
        /// Only the six group ids are kept here. The matching GrupKoduN and GrupIsimN strings exist
        /// on vw_Stoklar but not on this type.
        /// </summary>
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
        public bool? LimitUyarisi { get; set; }
        public bool? LimitDisindaIslemiDurdur { get; set; }
        public bool? EksiBakiyeUyarisi { get; set; }
        public bool? EksiBakiyedeIslemiDurdur { get; set; }
        public bool? StokKilitle { get; set; }
        /// <summary>
        /// DepoID and VarsayilanDepo are separate ints, and this type does not relate one to the
        /// other.
        /// </summary>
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
        /// HizmetFiyat, HizmetDovizFiyat and HizmetDovizID are independent, so nothing here
        /// requires the currency id when the currency price is set.
        /// </summary>
        public decimal? HizmetFiyat { get; set; }
        public decimal? HizmetDovizFiyat { get; set; }
        public int? HizmetDovizID { get; set; }
        public bool? Hizmet { get; set; }
        public string? KayitYapanKullanici { get; set; }
        public string? DuzenlemeYapanKullanici { get; set; }
        public DateTime? DuzenlemeTarihi { get; set; }
        public bool? Silindi { get; set; }
        public string? SilenKullanici { get; set; }
        public DateTime? SilinenTarih { get; set; }
        public bool? Degistirildi { get; set; }
        /// <summary>
        /// AnaStokID is another stock id held as int?, and nothing stops it from matching this
        /// row's own StokID.
        /// </summary>
        public int? AnaStokID { get; set; }
        public string? TemelBirim { get; set; }
        public bool? TeraziUrunu { get; set; }
        public int? VarsayilanDepo { get; set; }
        /// <summary>
        /// MinFiyat is not compared with the SatisFiyat slots, so this type accepts a sale price
        /// below it.
        /// </summary>
        public decimal? MinFiyat { get; set; }
        /// <summary>
        /// ModelDataTable holds raw bytes, and the setter keeps the caller's array reference, so
        /// changes to that array show through this object.
        /// </summary>
        public byte[]? ModelDataTable { get; set; }
        public bool? FiyatTipi { get; set; }
        public string? BoyutGrupKodu { get; set; }
        /// <summary>
        /// Boyut_Guid is a nullable Guid, so an unset value is null rather than Guid.Empty.
        /// </summary>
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
        /// <summary>
        /// The four AlisFiyat and four SatisFiyat slots are numbered in parallel, and the code that
        /// reads them, not this type, chooses which one applies.
        /// </summary>
        public decimal? AlisFiyat1 { get; set; }
        public decimal? AlisFiyat2 { get; set; }
        public decimal? AlisFiyat3 { get; set; }
        public decimal? AlisFiyat4 { get; set; }
        public decimal? SatisFiyat1 { get; set; }
        public decimal? SatisFiyat2 { get; set; }
        public decimal? SatisFiyat3 { get; set; }
        public decimal? SatisFiyat4 { get; set; }

        /*birden fazla olcu birimi eklemesi icin*/

        [NotMapped]
        public List<StokBirim> StokBirimler { get; set; }

    }
}
