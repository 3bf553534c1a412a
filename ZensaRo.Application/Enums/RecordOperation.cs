/*
 * Record actions numbered 0–8 for use across modules.
 */
namespace ZensaRo.Application.Enums;

public enum RecordOperation
{
    Yeni = 0,
    Kaydet = 1,
    Sil = 2,
    Vazgec = 3,
    Temizle = 4,
    Yenile = 5,
    Ekle = 6,
    Tanimla = 7,
    Duzelt = 8
}
