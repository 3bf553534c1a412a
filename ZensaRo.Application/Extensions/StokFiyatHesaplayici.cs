using System.Runtime.CompilerServices;

namespace ZensaRo.Application.Extensions;

/// <summary>
/// Stok ve fiyat hesaplama işlemlerini merkezi olarak yöneten servis.
/// Tüm hesaplamalar decimal tipinde yapılır ve en son aşamada yuvarlanır.
/// </summary>
public class StokFiyatHesaplayici
{
    /// <summary>
    /// Ana fiyat hesaplama metodu.
    /// Birim fiyat, ÖTV, ÖİV, KDV, iskonto ve tevkifat dahil tüm hesaplamaları yapar.
    /// </summary>
    /// <param name="parametreler">Hesaplama parametreleri</param>
    /// <returns>Hesaplanmış fiyat sonucları</returns>
    public FiyatHesaplamaSonucu HesaplaFiyat(FiyatHesaplamaParametreleri parametreler)
    {
        ArgumentNullException.ThrowIfNull(parametreler);
        
        // Miktar sıfır olamaz - tüm hesaplamalar bu değere dayanıyor
        if (parametreler.Miktar <= 0)
            throw new ArgumentException("Miktar sıfırdan büyük olmalıdır.", nameof(parametreler.Miktar));
        
        // Birim fiyat sıfır veya negatifse erken dön
        if (parametreler.BirimFiyat <= 0)
        {
            return new FiyatHesaplamaSonucu();
        }
        
        // Ondalık hassasiyet ayarları (tutarlar, çağıranın verdiği OndalikBasamakSayisi ile yuvarlanır)
        FiyatOndalik = 5;
        MiktarOndalik = 5;
        
        var sonuc = new FiyatHesaplamaSonucu
        {
            GenelIndirimOran = parametreler.GenelIndirimOran,
            GenelIndirimTutar = parametreler.GenelIndirimTutar
        };

        // 1. Ana fiyat hesaplamaları (KDV dahil/dahil değil)
        HesaplaAnaFiyatlar(parametreler, sonuc);

        // 2. İskonto hesaplamaları
        HesaplaIskontolar(parametreler, sonuc);

        // 3. ÖTV/ÖİV ve KDV hesaplaması
        HesaplaVergiler(parametreler, sonuc);

        // 4. Döviz hesabı
        HesaplaDoviz(parametreler, sonuc);

        return sonuc;
    }

    /// <summary>
    /// Ana fiyat hesaplamalarını yapar (KDV dahil/dahil değil dönüşümü)
    /// </summary>
    private void HesaplaAnaFiyatlar(FiyatHesaplamaParametreleri p, FiyatHesaplamaSonucu s)
    {
        // Net toplam hesabı
        var netAraToplam = p.BirimFiyat * p.Miktar;

        if (p.KdvDahil)
        {
            // Fiyat KDV Dahil ise, KDV hariç tutarı bul
            var kdvsizTutar = netAraToplam / (1 + p.KdvOrani / 100m);
            
            s.KdvliTutar = Yuvarla(netAraToplam, OndalikBasamakSayisi);
            s.KdvsizTutar = Yuvarla(kdvsizTutar, OndalikBasamakSayisi);
            s.KdvliBirimFiyat = Yuvarla(s.KdvliTutar / p.Miktar, FiyatOndalik);
            s.KdvsizBirimFiyat = Yuvarla(s.KdvsizTutar / p.Miktar, FiyatOndalik);
        }
        else
        {
            // Fiyat KDV Hariç ise, KDV dahil tutarı bul
            var kdvliTutar = netAraToplam * (1 + p.KdvOrani / 100m);
            
            s.KdvsizTutar = Yuvarla(netAraToplam, OndalikBasamakSayisi);
            s.KdvliTutar = Yuvarla(kdvliTutar, OndalikBasamakSayisi);
            s.KdvsizBirimFiyat = p.BirimFiyat;
            s.KdvliBirimFiyat = Yuvarla(s.KdvsizBirimFiyat * (1 + p.KdvOrani / 100m), FiyatOndalik);
        }

        s.Tutar = Yuvarla(netAraToplam, OndalikBasamakSayisi);
    }

    /// <summary>
    /// Sıralı iskonto hesaplamalarını yapar (İskonto 1 → 6)
    /// </summary>
    private void HesaplaIskontolar(FiyatHesaplamaParametreleri p, FiyatHesaplamaSonucu s)
    {
        // İskontolar her zaman KDV hariç üzerinden hesaplanır
        var kalanTutar = s.KdvsizTutar;
        decimal toplamIndirim = 0;

        decimal[] oranlar = 
        {
            p.IskontoOrani1, p.IskontoOrani2, p.IskontoOrani3,
            p.IskontoOrani4, p.IskontoOrani5, p.IskontoOrani6
        };

        decimal[] tutarlar = 
        {
            p.IskontoTutari1, p.IskontoTutari2, p.IskontoTutari3,
            p.IskontoTutari4, p.IskontoTutari5, p.IskontoTutari6
        };

        for (int i = 0; i < 6; i++)
        {
            decimal iskontoTutari = 0;

            // Oran bazlı iskonto hesabı
            if (oranlar[i] > 0)
            {
                var oranBazliIskonto = Yuvarla(kalanTutar * oranlar[i] / 100m, OndalikBasamakSayisi);
                iskontoTutari += oranBazliIskonto;
                kalanTutar -= oranBazliIskonto;
            }

            // Tutar bazlı iskonto hesabı
            if (tutarlar[i] > 0)
            {
                var tutarBazliIskonto = Math.Min(tutarlar[i], kalanTutar);
                tutarBazliIskonto = Yuvarla(tutarBazliIskonto, OndalikBasamakSayisi);
                iskontoTutari += tutarBazliIskonto;
                kalanTutar -= tutarBazliIskonto;
            }

            if (iskontoTutari > 0)
            {
                SetIskontoTutari(s, i + 1, iskontoTutari);
                toplamIndirim += iskontoTutari;
            }
        }

        s.IndirimTutari = Yuvarla(toplamIndirim, OndalikBasamakSayisi);
        s.IndirimliTutar = Yuvarla(kalanTutar, OndalikBasamakSayisi);
        s.KdvsizIndirimliBirimFiyat = p.Miktar > 0 
            ? Yuvarla(s.IndirimliTutar / p.Miktar, FiyatOndalik) 
            : 0;
        s.ToplamIskontoTutari = s.IndirimTutari;
    }

    /// <summary>
    /// İskonto tutarını ilgili property'ye atar
    /// </summary>
    private void SetIskontoTutari(FiyatHesaplamaSonucu sonuc, int index, decimal tutar)
    {
        switch (index)
        {
            case 1: sonuc.IskontoTutari1 = tutar; break;
            case 2: sonuc.IskontoTutari2 = tutar; break;
            case 3: sonuc.IskontoTutari3 = tutar; break;
            case 4: sonuc.IskontoTutari4 = tutar; break;
            case 5: sonuc.IskontoTutari5 = tutar; break;
            case 6: sonuc.IskontoTutari6 = tutar; break;
        }
    }

    /// <summary>
    /// ÖTV, ÖİV ve KDV hesaplamalarını yapar
    /// </summary>
    private void HesaplaVergiler(FiyatHesaplamaParametreleri p, FiyatHesaplamaSonucu s)
    {
        decimal otvTutari = 0;
        decimal otvliTutar = s.IndirimliTutar;

        // ÖTV Hesabı
        if (p.OtvOrani > 0)
        {
            var otvHam = s.IndirimliTutar * p.OtvOrani / 100m;
            otvTutari = Yuvarla(otvHam, OndalikBasamakSayisi);
            s.OtvHamTutar = otvHam;
            s.OtvTutari = otvTutari;
            otvliTutar = Yuvarla(s.IndirimliTutar + otvTutari, OndalikBasamakSayisi);
        }

        s.OtvliTutar = otvliTutar;
        s.OtvliBirimFiyat = p.Miktar > 0 ? Yuvarla(otvliTutar / p.Miktar, FiyatOndalik) : 0;

        // ÖİV Hesabı
        decimal oivTutari = 0;
        decimal oivliTutar = s.IndirimliTutar;
        
        if (p.OivOrani > 0)
        {
            var oivHam = s.IndirimliTutar * p.OivOrani / 100m;
            oivTutari = Yuvarla(oivHam, OndalikBasamakSayisi);
            s.OivHamTutar = oivHam;
            s.OivTutari = oivTutari;
            oivliTutar = Yuvarla(s.IndirimliTutar + oivTutari, OndalikBasamakSayisi);
        }

        s.OivliTutar = oivliTutar;
        s.OivliBirimFiyat = p.Miktar > 0 ? Yuvarla(oivliTutar / p.Miktar, FiyatOndalik) : 0;

        // KDV Matrahı = İndirimli Tutar + ÖTV
        var kdvMatrahi = s.IndirimliTutar + otvTutari;
        s.KdvMatrahi = Yuvarla(kdvMatrahi, OndalikBasamakSayisi);

        // KDV Hesabı
        var kdvHamTutar = kdvMatrahi * p.KdvOrani / 100m;
        var kdvTutari = Yuvarla(kdvHamTutar, OndalikBasamakSayisi);
        s.KdvHamTutar = kdvHamTutar;
        s.KdvTutari = kdvTutari;

        // Tevkifat Hesabı (KDV üzerinden oransal olarak hesaplanır)
        decimal tevKdv = 0;
        decimal saticiKdv = kdvTutari;

        if (p.TevkifatPay.HasValue && p.TevkifatPayda.HasValue)
        {
            if (p.TevkifatPayda.Value > 0)
            {
                // Tevkifat oranı örn: 5/10 ise, KDV tutarının %50'si tevkifat olarak sayılır
                decimal tevkifatOrani = (decimal)p.TevkifatPay.Value / (decimal)p.TevkifatPayda.Value;
                tevKdv = Yuvarla(kdvTutari * tevkifatOrani, OndalikBasamakSayisi);
                saticiKdv = Yuvarla(kdvTutari - tevKdv, OndalikBasamakSayisi);
            }
        }
        
        s.TevkifatKdv = tevKdv;
        s.SaticiKdv = saticiKdv;
        
        // Vergi toplamları
        s.EkVergilerToplami = Yuvarla(otvTutari + oivTutari, OndalikBasamakSayisi);
        s.KdvliIndirimliTutar = Yuvarla(kdvMatrahi + saticiKdv, OndalikBasamakSayisi);
        s.NetTutar = Yuvarla(s.IndirimliTutar + otvTutari + oivTutari + saticiKdv, OndalikBasamakSayisi);
    }

    /// <summary>
    /// Döviz cinsinden fiyat hesabını yapar
    /// </summary>
    private void HesaplaDoviz(FiyatHesaplamaParametreleri p, FiyatHesaplamaSonucu s)
    {
        if (p.DovizliIslem && p.DovizKuru > 0)
        {
            // Birim fiyat Döviz = (KDV Dahil/Hariç Birim Fiyat) / Kur
            var depBirimFiyat = p.KdvDahil ? s.KdvliBirimFiyat : s.KdvsizBirimFiyat;
            s.DovizBirimFiyat = Yuvarla(depBirimFiyat / p.DovizKuru, FiyatOndalik);
            
            // Tutar Döviz = Döviz Birim Fiyat * Miktar
            s.DovizTutar = Yuvarla(s.DovizBirimFiyat * p.Miktar, OndalikBasamakSayisi);
        }
    }

    /// <summary>
    /// Yuvarlama helper metodu (AwayFromZero modu)
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    private static decimal Yuvarla(decimal deger, int basamakSayisi) 
        => Math.Round(deger, basamakSayisi, MidpointRounding.AwayFromZero);

    /// <summary>
    /// KDV hariç tutarı hesaplar (kdvDahilFiyat / (1 + kdvOrani/100))
    /// </summary>
    public decimal KdvHaricFiyatHesapla(decimal kdvDahilFiyat, decimal kdvOrani)
    {
        return Yuvarla(kdvDahilFiyat / (1 + kdvOrani / 100m), FiyatOndalik);
    }

    /// <summary>
    /// KDV dahil tutarı hesaplar (kdvHaricFiyat * (1 + kdvOrani/100))
    /// </summary>
    public decimal KdvDahilFiyatHesapla(decimal kdvHaricFiyat, decimal kdvOrani)
    {
        return Yuvarla(kdvHaricFiyat * (1 + kdvOrani / 100m), FiyatOndalik);
    }

    /// <summary>
    /// ÖTV veya ÖİV tutarını hesaplar
    /// </summary>
    public decimal VergiTutariHesapla(decimal anaTutar, decimal vergiOrani)
    {
        return Yuvarla(anaTutar * vergiOrani / 100m, OndalikBasamakSayisi);
    }

    #region Ayarlar

    /// <summary>
    /// Ondalık basamak sayısı (varsayılan: 2)
    /// </summary>
    public int OndalikBasamakSayisi { get; set; } = 2;

    /// <summary>
    /// Fiyat ondalık basamak sayısı (varsayılan: 2)
    /// </summary>
    public int FiyatOndalik { get; set; } = 2;

    /// <summary>
    /// Miktar ondalık basamak sayısı (varsayılan: 2)
    /// </summary>
    public int MiktarOndalik { get; set; } = 2;

    #endregion
}
