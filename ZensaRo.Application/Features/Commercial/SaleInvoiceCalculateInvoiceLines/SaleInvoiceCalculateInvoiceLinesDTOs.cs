/*
 * Holds the result shapes of a staged invoice-line calculation. BaseCalcResult carries quantity,
 * unit price and amount. DiscountResult, OtvCalcResult and KdvCalcResult each carry a rate, an
 * amount and a resulting amount as decimals. FaturaAltToplam carries invoice subtotals as strings
 * rather than numbers, and KdvAyrintisi holds one VAT-breakdown row tied to a parent through
 * UstID. The classes have only settable properties with no logic, so all calculation and rounding
 * happens wherever they are filled.
 */
namespace ZensaRo.Application.Features.Commercial.SaleInvoiceCalculateInvoiceLines;

// ============================================
// DATA TRANSFER OBJECTS
// Tüm 6 hesaplama adımından oluşan DTO yapıları
// ============================================

/// <summary>
/// Adım 0: Netsis'in UstHesap_Tutarlar_Matrahlar_Brut fonksiyonundan dönen sonuç.
/// Miktar içinde el değişimi yapılır (LocalCalc referans parametre).
/// </summary>
public class BaseCalcResult
{
    public decimal Miktar { get; set; }     // Teklif oranına göre düzenlenmiş miktar
    public decimal BirimFiyat { get; set; } // Back* varsa geri konmuş BirimFiyat
    public decimal Tutar { get; set; }      // StokFisUni ile yuvarlanmış tutar
}

/// <summary>
/// Adım 1: Netsis'in UstHesap_Tutarlar_Matrahlar_Iskonto fonksiyonundan dönen sonuç.
/// </summary>
public class DiscountResult
{
    /// <summary>
    /// The three values of each step class start at zero, so an unset step reads as a zero rate and
    /// zero amount.
    /// </summary>
    public decimal IndirimOrani { get; set; }
    public decimal IndirimTutari { get; set; }
    public decimal IndirimliTutar { get; set; }
}

/// <summary>
/// Adım 2: Netsis'in UstHesap_Tutarlar_Matrahlar_OTV fonksiyonundan dönen sonuç.
/// </summary>
public class OtvCalcResult
{
    public decimal OtvOrani { get; set; }
    public decimal OtvTutari { get; set; }
    public decimal OtvliTutar { get; set; }
}

/// <summary>
/// Adım 3: Netsis'in UstHesap_Tutarlar_Matrahlar_KDV fonksiyonundan dönen sonuç.
/// </summary>
public class KdvCalcResult
{
    public decimal KdvOrani { get; set; }
    public decimal KdvTutari { get; set; }
    public decimal KdvliTutar { get; set; }
}

/// <summary>
/// Fatura alt toplam verileri - REPORT veya AMBARLAR alt toplam field'ları.
/// Netsis'in FaturaAlttoplam fonksiyonundan donen string değerler.
/// </summary>
public class FaturaAltToplam
{
    /// <summary>
    /// Every subtotal is a nullable string, so callers must parse the text themselves and handle
    /// null for fields that were never filled.
    /// </summary>
    public string? txtToplam { get; set; }
    public string? txtSatirIskontosu { get; set; }
    public string? txtAltIskonto { get; set; }
    public string? txtIskontoTutar1 { get; set; }
    public string? txtAraToplam { get; set; }
    public string? txtToplamIskonto { get; set; }
    public string? txtHesaplananKdv { get; set; }
    public string? txtOdenecekKdv { get; set; }
    public string? txtTevkifatTutari { get; set; }
    public string? txtTLGenelToplam { get; set; }
    public string? txtFaturaToplami { get; set; }
    public string? txtDovizGenelToplam { get; set; }
    public string? txtDovizTuruToplam { get; set; }
    public string? txtOtvTutari { get; set; }
    public string? Yuvarlama { get; set; }
}

/// <summary>
/// KDV ayrintisi DataRow'undan okunan degerler.
/// Netsis: KDVAyrintisiDataRow row'undaki field'lar.
/// </summary>
public class KdvAyrintisi
{
    /// <summary>
    /// ID identifies this breakdown row and UstID points at the record it belongs to; all money
    /// values here are decimals.
    /// </summary>
    public int ID { get; set; }
    public int UstID { get; set; }
    public decimal Kdv { get; set; }           // KDV orani
    public decimal Matrah { get; set; }        // KDV matrahi
    public decimal KdvTutari { get; set; }     // KDV tutari (hesaplanan KDV)
    public decimal TevkifatTutari { get; set; } // Tevkifat tutari
    public decimal TahakkukEdenKdv { get; set; } // Tahakkuk eden KDV
}
