/*
 * Read model for one stock row in which every value is nullable or a reference type, so a missing
 * database value arrives as null instead of zero, false or a default date. Instances are filled
 * through public setters after the parameterless constructor runs. The class has no behaviour or
 * validation, so limits, rates and flags hold whatever the source supplied. Text such as Marka,
 * Model and the group titles sits beside the matching ids, so one row carries both.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace ZensaRo.Domain.Entities.Stock
{
    public class vw_Stoklar
    {
        /// <summary>
        /// StokID is nullable here, so code must handle a null key before using it for a lookup or
        /// an update.
        /// </summary>
        public int? StokID { get; set; }
        public bool? Durumu { get; set; }
        public DateTime? KayitTarihi { get; set; }
        public string StokKod { get; set; }
        public string StokIsim { get; set; }
        public string Barkod { get; set; }
        public string OlcuBirimi { get; set; }
        public decimal? Bakiye { get; set; }

        /// <summary>
        /// The setter stores the caller's array reference, so later changes to that array show
        /// through this object.
        /// </summary>
        public byte[] YerliUretimResim { get; set; }
        public string UretimYeriAdi { get; set; }

        // Grup Kodları ve Grup Açıklamaları
        public string GrupKodu1 { get; set; }
        /// <summary>
        /// Each GrupKoduN and GrupIsimN pair lines up with GrupKoduNID further down. The three are
        /// set independently, so nothing keeps the text in step with the id.
        /// </summary>
        public string GrupIsim1 { get; set; }
        public string GrupKodu2 { get; set; }
        public string GrupIsim2 { get; set; }
        public string GrupKodu3 { get; set; }
        public string GrupIsim3 { get; set; }
        public string GrupKodu4 { get; set; }
        public string GrupIsim4 { get; set; }
        public string GrupKodu5 { get; set; }
        public string GrupIsim5 { get; set; }
        public string GrupKodu6 { get; set; }
        public string GrupIsim6 { get; set; }

        public int? GrupKodu1ID { get; set; }
        public int? GrupKodu2ID { get; set; }
        public int? GrupKodu3ID { get; set; }
        public int? GrupKodu4ID { get; set; }
        public int? GrupKodu5ID { get; set; }
        public int? GrupKodu6ID { get; set; }

        public string Aciklama1 { get; set; }
        public string Aciklama2 { get; set; }
        public string Aciklama3 { get; set; }
        public string Aciklama4 { get; set; }

        public int? MarkaID { get; set; }
        public int? ModelID { get; set; }
        public int? RenkID { get; set; }

        public decimal? KdvAlis { get; set; }
        public decimal? KdvSatis { get; set; }
        public decimal? Oiv { get; set; }
        public decimal? Otv { get; set; }
        public decimal? OtvFiyat { get; set; }
        /// <summary>
        /// TevkifatPay and TevkifatPayda are two separate ints, and nothing here rejects a zero or
        /// negative value in either.
        /// </summary>
        public int? TevkifatPay { get; set; }
        public int? TevkifatPayda { get; set; }

        /// <summary>
        /// The four IskontoAlis and four IskontoSatis slots are independent values, and how they
        /// combine is left to the code that reads them.
        /// </summary>
        public decimal? IskontoAlis1 { get; set; }
        public decimal? IskontoAlis2 { get; set; }
        public decimal? IskontoAlis3 { get; set; }
        public decimal? IskontoAlis4 { get; set; }

        public decimal? IskontoSatis1 { get; set; }
        public decimal? IskontoSatis2 { get; set; }
        public decimal? IskontoSatis3 { get; set; }
        public decimal? IskontoSatis4 { get; set; }

        public int? VadeGunu { get; set; }
        /// <summary>
        /// MinimumStok and MaxsimumStok are not checked against each other, so a minimum above the
        /// maximum is accepted.
        /// </summary>
        public decimal? MinimumStok { get; set; }
        public decimal? MaxsimumStok { get; set; }

        public bool? LimitUyarisi { get; set; }
        public bool? LimitDisindaIslemiDurdur { get; set; }
        public bool? EksiBakiyeUyarisi { get; set; }
        public bool? EksiBakiyedeIslemiDurdur { get; set; }
        public bool? StokKilitle { get; set; }

        public string KayitYapanKullanici { get; set; }
        public string DuzenlemeYapanKullanici { get; set; }
        public DateTime? DuzenlemeTarihi { get; set; }

        /// <summary>
        /// Silindi, SilenKullanici and SilinenTarih are plain fields, and this class does nothing
        /// to hide a row marked this way.
        /// </summary>
        public bool? Silindi { get; set; }
        public string SilenKullanici { get; set; }
        public DateTime? SilinenTarih { get; set; }

        public string SeriOnDeger { get; set; }
        public bool? GiristeSeriKullan { get; set; }
        public bool? CikistaSeriKullan { get; set; }

        public string UreticiKodu { get; set; }
        public string StokBilgi { get; set; }
        public bool? Hizmet { get; set; }

        public bool? TeraziUrunu { get; set; }

        public bool? YerliUretim { get; set; }

        public string Marka { get; set; }
        public string Model { get; set; }

        /// <summary>
        /// Every property starts as null until it is set.
        /// </summary>
        public vw_Stoklar()
        {
        }
    }
}
