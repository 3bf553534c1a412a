/*
 * Two explicitly numbered enums for documents: InvoiceOperation with members 0–16 and InvoiceType
 * with members 0–16.
 */
namespace ZensaRo.Application.Enums;

public enum InvoiceOperation
{
    SatisFaturasi = 0,
    AlisFaturasi = 1,
    SatisIrsaliyesi = 2,
    AlisIrsaliyesi = 3,
    AlinanSiparis = 4,
    VerilenSiparis = 5,
    Fatura = 6,
    Irsaliye = 7,
    Siparis = 8,
    Talep = 9,
    Teklif = 10,
    TalepTeklifListesi = 11,
    AmbarGiris = 12,
    AmbarCikis = 13,
    AmbarGirisCikis = 14,
    DepoTransferi = 15,
    Masraf = 16
}

/// <summary>
/// Several member names use letters such as İ, ı and Ö, which appear as-is in ToString output and
/// must be matched exactly when parsing.
/// </summary>
public enum InvoiceType
{
    Fatura = 0,
    İrsaliye = 1,
    TalepTeklif = 2,
    İade = 3,
    Proforma = 4,
    Konsinye = 5,
    HızlıSatış = 6,
    Restaurant = 7,
    Siparis = 8,
    AmbarGirisCikis = 9,
    DepoTransferi = 10,
    Tevkifat = 11,
    İstisna = 12,
    ÖzelMatrah = 13,
    İhraçKayıtlı = 14,
    SGK = 15,
    Tevkifatİade = 16
}
