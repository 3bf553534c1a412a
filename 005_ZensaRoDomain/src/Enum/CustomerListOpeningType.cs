/*
 * Four list kinds, numbered 0 to 3 in declaration order because no values are given.
 */
namespace ZensaRo.Domain.Enum
{
    public enum CustomerListOpeningType
    {
        CariListesi,
        MusteriListesi,
        CariHareketListesi,
        CariFinansalAnaliz
    }
}
