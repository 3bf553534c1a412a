/*
 * Choices of stock list or report to produce, numbered 0–8. The numbers are explicit, so
 * reordering members keeps them.
 */
namespace ZensaRo.Application.Enums;

public enum StockListProcessChoice
{
    StokAnalizRaporu = 0,
    StokListesi = 1,
    ModelListesi = 2,
    EtiketListesi = 3,
    StokHareketListesi = 4,
    BirimBarkodListesi = 5,
    StokOzelRaporu = 6,
    KritikStokRaporu = 7,
    DetayliKritikStokRaporu = 8
}
