/*
 * Enums for which customer list opens, the channel a customer transaction goes through, and the
 * operation applied to it, each numbered explicitly from zero.
 */
namespace ZensaRo.Application.Enums;

public enum CustomerListOpeningType
{
    CariListesi = 0,
    MusteriListesi = 1,
    CariHareketListesi = 2,
    CariFinansalAnaliz = 3
}

public enum CustomerTransactionChannelType
{
    Bank = 0,
    Pos = 1,
    CreditCard = 2,
    Cash = 3,
    Transfer = 4,
    CheckBill = 5,
    Case = 6
}

public enum CustomerTransactionOperationType
{
    Save = 0,
    AddSave = 1,
    Update = 2,
    Delete = 3,
    Cancel = 4
}
