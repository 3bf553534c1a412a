/*
 * List kinds, numbered from 0 in declaration order because no values are given; the first four
 * match Application.Enums.CustomerListOpeningType.
 */
namespace ZensaRo.Domain.Enum
{
    public enum CustomerListOpeningType
    {
        CariListesi,
        MusteriListesi,
        CariHareketListesi,
        CariFinansalAnaliz,
        EtkinlestirilmisSecime,
        Borclular
    }
}
