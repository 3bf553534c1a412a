/*
 * Two enums of bank transaction actions, with explicit values so stored numbers stay stable.
 */
namespace ZensaRo.Application.Enums;

public enum BankTransactionOperationType
{
    YeniKaydet = 0,
    Kaydet = 1,
    Sil = 2,
    Vazgec = 3
}

public enum BankTransactionProcess
{
    Kaydet = 0,
    Ekle = 1,
    Sil = 2,
    Vazgec = 3,
    Yenile = 4
}
