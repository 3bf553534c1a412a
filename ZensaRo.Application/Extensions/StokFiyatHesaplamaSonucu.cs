namespace ZensaRo.Application.Extensions;

#region Stok Fiyat Hesaplama

/// <summary>
/// Stok hesaplama girdi parametreleri
/// </summary>
public class FiyatHesaplamaParametreleri
{
    /// <summary>Birim fiyat (KDV dahil veya hariç olabilir)</summary>
    public decimal BirimFiyat { get; set; }
    
    /// <summary>Miktar (varsayılan: 1)</summary>
    public decimal Miktar { get; set; } = 1;
    
    /// <summary>Fiyat KDV dahil mi?</summary>
    public bool KdvDahil { get; set; } = true;
    
    /// <summary>KDV oranı (%)</summary>
    public decimal KdvOrani { get; set; } = 20;
    
    /// <summary>ÖTV oranı (%)</summary>
    public decimal OtvOrani { get; set; }
    
    /// <summary>ÖİV oranı (%)</summary>
    public decimal OivOrani { get; set; }
    
    /// <summary>Tevkifat pay sayısı</summary>
    public int? TevkifatPay { get; set; }
    
    /// <summary>Tevkifat payda sayısı</summary>
    public int? TevkifatPayda { get; set; }
    
    #region İskontolar
    
    /// <summary>1. Sıra İskonto Oranı (%)</summary>
    public decimal IskontoOrani1 { get; set; }
    
    /// <summary>2. Sıra İskonto Oranı (%)</summary>
    public decimal IskontoOrani2 { get; set; }
    
    /// <summary>3. Sıra İskonto Oranı (%)</summary>
    public decimal IskontoOrani3 { get; set; }
    
    /// <summary>4. Sıra İskonto Oranı (%)</summary>
    public decimal IskontoOrani4 { get; set; }
    
    /// <summary>5. Sıra İskonto Oranı (%)</summary>
    public decimal IskontoOrani5 { get; set; }
    
    /// <summary>6. Sıra İskonto Oranı (%)</summary>
    public decimal IskontoOrani6 { get; set; }

    /// <summary>1. Sıra İskonto Tutarı (Sabit)</summary>
    public decimal IskontoTutari1 { get; set; }

    /// <summary>2. Sıra İskonto Tutarı (Sabit)</summary>
    public decimal IskontoTutari2 { get; set; }

    /// <summary>3. Sıra İskonto Tutarı (Sabit)</summary>
    public decimal IskontoTutari3 { get; set; }

    /// <summary>4. Sıra İskonto Tutarı (Sabit)</summary>
    public decimal IskontoTutari4 { get; set; }

    /// <summary>5. Sıra İskonto Tutarı (Sabit)</summary>
    public decimal IskontoTutari5 { get; set; }

    /// <summary>6. Sıra İskonto Tutarı (Sabit)</summary>
    public decimal IskontoTutari6 { get; set; }
    
    /// <summary>Formun Genel İskonto Oranı (%)</summary>
    public decimal GenelIndirimOran { get; set; }

    /// <summary>Formun Genel İskonto Tutarı (Sabit)</summary>
    public decimal GenelIndirimTutar { get; set; }
    
    #endregion
    
    #region Döviz
    
    /// <summary>Döviz üzerinden işlem mi?</summary>
    public bool DovizliIslem { get; set; }
    
    /// <summary>Döviz kuru</summary>
    public decimal DovizKuru { get; set; } = 1;
    
    #endregion
}

/// <summary>
/// Stok hesaplama çıktı sonuçları
/// </summary>
public class FiyatHesaplamaSonucu
{
    #region Fiyatlar
    
    /// <summary>KDV hariç birim fiyat</summary>
    public decimal KdvsizBirimFiyat { get; set; }
    
    /// <summary>KDV dahil birim fiyat</summary>
    public decimal KdvliBirimFiyat { get; set; }
    
    /// <summary>ÖTV dahil birim fiyat</summary>
    public decimal OtvliBirimFiyat { get; set; }
    
    /// <summary>ÖİV dahil birim fiyat</summary>
    public decimal OivliBirimFiyat { get; set; }
    
    /// <summary>Brüt tutar (birim fiyat * miktar)</summary>
    public decimal Tutar { get; set; }
    
    /// <summary>KDV hariç tutar</summary>
    public decimal KdvsizTutar { get; set; }
    
    /// <summary>KDV dahil tutar</summary>
    public decimal KdvliTutar { get; set; }
    
    /// <summary>ÖTV dahil tutar</summary>
    public decimal OtvliTutar { get; set; }
    
    /// <summary>ÖİV dahil tutar</summary>
    public decimal OivliTutar { get; set; }
    
    #endregion
    
    #region Vergiler
    
    /// <summary>KDV tutarı</summary>
    public decimal KdvTutari { get; set; }
    
    /// <summary>ÖTV tutarı</summary>
    public decimal OtvTutari { get; set; }
    
    /// <summary>ÖİV tutarı</summary>
    public decimal OivTutari { get; set; }
    
    /// <summary>Tevkif edilen KDV tutarı</summary>
    public decimal TevkifatKdv { get; set; }
    
    /// <summary>Satıcı KDV tutarı</summary>
    public decimal SaticiKdv { get; set; }
    
    #endregion
    
    #region İskontolar

    /// <summary>1. Sıra İskonto Tutarı</summary>
    public decimal IskontoTutari1 { get; set; }

    /// <summary>2. Sıra İskonto Tutarı</summary>
    public decimal IskontoTutari2 { get; set; }

    /// <summary>3. Sıra İskonto Tutarı</summary>
    public decimal IskontoTutari3 { get; set; }

    /// <summary>4. Sıra İskonto Tutarı</summary>
    public decimal IskontoTutari4 { get; set; }

    /// <summary>5. Sıra İskonto Tutarı</summary>
    public decimal IskontoTutari5 { get; set; }

    /// <summary>6. Sıra İskonto Tutarı</summary>
    public decimal IskontoTutari6 { get; set; }
    
    /// <summary>Toplam iskonto tutarı</summary>
    public decimal ToplamIskontoTutari { get; set; }
    
    /// <summary>Genel İskonto Oranı (%)</summary>
    public decimal GenelIndirimOran { get; set; }
    
    /// <summary>Genel İskonto Tutarı (Sabit)</summary>
    public decimal GenelIndirimTutar { get; set; }
    
    /// <summary>Toplam indirim tutarı</summary>
    public decimal IndirimTutari { get; set; }
    
    /// <summary>İndirimli tutar</summary>
    public decimal IndirimliTutar { get; set; }
    
    /// <summary>KDV dahil indirimli tutar</summary>
    public decimal KdvliIndirimliTutar { get; set; }
    
    /// <summary>KDV hariç indirimli birim fiyat</summary>
    public decimal KdvsizIndirimliBirimFiyat { get; set; }
    
    #endregion
    
    #region Döviz
    
    /// <summary>Döviz birim fiyat</summary>
    public decimal DovizBirimFiyat { get; set; }
    
    /// <summary>Döviz tutar</summary>
    public decimal DovizTutar { get; set; }
    
    #endregion
    
    #region Ham tutarlar ve toplamlar
    
    /// <summary>Net tutar (ek vergiler ve satıcı KDV dahil)</summary>
    public decimal NetTutar { get; set; }
    
    /// <summary>ÖTV Ham Tutarı (yuvarlanmamış)</summary>
    public decimal OtvHamTutar { get; set; }
    
    /// <summary>ÖİV Ham Tutarı (yuvarlanmamış)</summary>
    public decimal OivHamTutar { get; set; }
    
    /// <summary>KDV Ham Tutarı (yuvarlanmamış)</summary>
    public decimal KdvHamTutar { get; set; }
    
    /// <summary>KDV Matrahı</summary>
    public decimal KdvMatrahi { get; set; }
    
    /// <summary>Ek Vergiler toplamı (ÖTV+ÖİV)</summary>
    public decimal EkVergilerToplami { get; set; }
    
    #endregion
}

#endregion
