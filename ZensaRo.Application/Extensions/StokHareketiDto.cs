/*
 * A flat stock-movement DTO whose fields are filled in one pass by HesaplamaSonucundanDoldur from
 * two sources: the inputs of a price calculation (FiyatHesaplamaParametreleri) and its outputs
 * (FiyatHesaplamaSonucu). Input rates and the raw unit price are copied from the parameters. Every
 * derived price, tax amount, discount amount and currency figure is copied from the result, so the
 * DTO mirrors one calculation only when both arguments belong to the same call. The method
 * computes nothing itself.
 */
namespace ZensaRo.Application.Extensions
{
    /// <summary>
    /// StokHareketiDto'ya hesaplama sonuçlarını basan helper
    /// </summary>
    public class StokHareketiDto
    {
        public decimal Miktar { get; set; }
        /// <summary>
        /// Raw unit price as entered (parameters.BirimFiyat), which may or may not include VAT
        /// depending on KdvDahil; the VAT-free figure is in KdvsizBirimFiyat.
        /// </summary>
        public decimal Fiyat { get; set; }
        /// <summary>
        /// Filled from sonuc.KdvsizTutar, so it is the VAT-exclusive line total, not a
        /// VAT-inclusive one.
        /// </summary>
        public decimal Tutar { get; set; }
        
        /// <summary>
        /// KDV dahil birim fiyat olup olmadığı
        /// </summary>
        public bool KdvDahil { get; set; }
        /// <summary>
        /// Holds the VAT rate copied from parameters.KdvOrani; the computed VAT amount goes to
        /// KdvTutari.
        /// </summary>
        public decimal Kdv { get; set; }

        /// <summary>
        /// KDV dahil birim fiyat (Hesaplanmış)
        /// </summary>
        public decimal KdvliBirimFiyat { get; set; }
        
        /// <summary>
        /// KDV dahil toplam tutar (KdvsizTutar + KdvTutari)
        /// </summary>
        public decimal KdvliTutar { get; set; }

        /// <summary>
        /// İskontolu toplam tutar
        /// </summary>
        public decimal IndirimliTutar { get; set; }

        /// <summary>
        /// KDV dahil iskontolu toplam tutar
        /// </summary>
        public decimal KdvliIndirimliTutar { get; set; }

        /// <summary>
        /// KDV tutarı
        /// </summary>
        public decimal KdvTutari { get; set; }

        /// <summary>
        /// Otv and Oiv hold rates from the parameters; the Otvli and Oivli price, total and Tutari
        /// fields hold figures copied from the result.
        /// </summary>
        public decimal Otv { get; set; }
        public decimal OtvliBirimFiyat { get; set; }
        public decimal OtvliTutar { get; set; }
        public decimal OtvTutari { get; set; }
        public decimal Oiv { get; set; }
        public decimal OivliBirimFiyat { get; set; }
        public decimal OivliTutar { get; set; }
        public decimal OivTutari { get; set; }
        
        /// <summary>
        /// KDV hariç birim fiyat (Hesaplanmış)
        /// </summary>
        public decimal KdvsizBirimFiyat { get; set; }

        /// <summary>
        /// KDV hariç tüm iskontolar sonrası birim fiyat
        /// </summary>
        public decimal KdvsizIndirimliBirimFiyat { get; set; }
        
        // Kalem başı iskonto tutarları
        public decimal IskontoTutar1 { get; set; }
        public decimal IskontoTutar2 { get; set; }
        public decimal IskontoTutar3 { get; set; }
        public decimal IskontoTutar4 { get; set; }
        public decimal IskontoTutar5 { get; set; }
        public decimal IskontoTutar6 { get; set; }
        
        /// <summary>
        /// Kalem toplamı iskonto tutarı
        /// </summary>
        public decimal IndirimTutari { get; set; }
        
        /// <summary>
        /// Döviz birim fiyatı (KDV hariç)
        /// </summary>
        public decimal DovizFiyat { get; set; }
        
        /// <summary>
        /// Döviz cinsi KDV hariç toplam tutar
        /// </summary>
        public decimal DovizTutar { get; set; }
        
        /// <summary>
        /// Döviz kuru (parametrelerden)
        /// </summary>
        public decimal Kur { get; set; }
        
        /// <summary>
        /// Discount rates one to six from the parameters, paired index by index with the amounts in
        /// IskontoTutar1 to IskontoTutar6.
        /// </summary>
        public decimal Iskonto1 { get; set; }
        public decimal Iskonto2 { get; set; }
        public decimal Iskonto3 { get; set; }
        public decimal Iskonto4 { get; set; }
        public decimal Iskonto5 { get; set; }
        public decimal Iskonto6 { get; set; }

        /// <summary>
        /// Hesaplama sonucunu bu DTO'ya basan helper metot
        /// </summary>
        public void HesaplamaSonucundanDoldur(FiyatHesaplamaSonucu sonuc, FiyatHesaplamaParametreleri parametreler)
        {
            // If either argument is null the method returns before touching any field, so a
            // previously filled DTO keeps all its old values.
            if (sonuc == null || parametreler == null) return;

            // Parametreleri koru/doldur
            Miktar = parametreler.Miktar;
            Fiyat = parametreler.BirimFiyat;
            KdvDahil = parametreler.KdvDahil;
            Kdv = parametreler.KdvOrani;
            Otv = parametreler.OtvOrani;
            Oiv = parametreler.OivOrani;
            // Kur comes from the parameters while DovizFiyat and DovizTutar come from the result,
            // so all three describe the same conversion only when both arguments come from one
            // calculation.
            Kur = parametreler.DovizKuru;
            
            Iskonto1 = parametreler.IskontoOrani1;
            Iskonto2 = parametreler.IskontoOrani2;
            Iskonto3 = parametreler.IskontoOrani3;
            Iskonto4 = parametreler.IskontoOrani4;
            Iskonto5 = parametreler.IskontoOrani5;
            Iskonto6 = parametreler.IskontoOrani6;

            // Sonuçları ata
            KdvliBirimFiyat = sonuc.KdvliBirimFiyat;
            KdvliTutar = sonuc.KdvliTutar;
            KdvsizBirimFiyat = sonuc.KdvsizBirimFiyat;
            // Result names differ from DTO names here: KdvsizTutar lands in Tutar, and further
            // down IskontoTutariN lands in IskontoTutarN and ToplamIskontoTutari in IndirimTutari.
            Tutar = sonuc.KdvsizTutar;
            IndirimliTutar = sonuc.IndirimliTutar;
            KdvliIndirimliTutar = sonuc.KdvliIndirimliTutar;
            KdvTutari = sonuc.KdvTutari;
            KdvsizIndirimliBirimFiyat = sonuc.KdvsizIndirimliBirimFiyat;
            
            OtvliBirimFiyat = sonuc.OtvliBirimFiyat;
            OtvliTutar = sonuc.OtvliTutar;
            OtvTutari = sonuc.OtvTutari;
            
            OivliBirimFiyat = sonuc.OivliBirimFiyat;
            OivliTutar = sonuc.OivliTutar;
            OivTutari = sonuc.OivTutari;
            
            IskontoTutar1 = sonuc.IskontoTutari1;
            IskontoTutar2 = sonuc.IskontoTutari2;
            IskontoTutar3 = sonuc.IskontoTutari3;
            IskontoTutar4 = sonuc.IskontoTutari4;
            IskontoTutar5 = sonuc.IskontoTutari5;
            IskontoTutar6 = sonuc.IskontoTutari6;
            IndirimTutari = sonuc.ToplamIskontoTutari;
            
            DovizFiyat = sonuc.DovizBirimFiyat;
            DovizTutar = sonuc.DovizTutar;
        }
    }
}
