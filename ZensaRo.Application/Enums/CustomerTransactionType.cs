/*
 * Kinds of customer transaction, numbered 0–19. Several names use Turkish letters, so ToString and
 * Enum.Parse work with those exact characters.
 */
namespace ZensaRo.Application.Enums;

public enum CustomerTransactionType
{
    Banka = 0,
    Çek = 1,
    Devir = 2,
    Evrak = 3,
    Fatura = 4,
    FaturaKapali = 5,
    İade = 6,
    İrsaliye = 7,
    İstisna = 8,
    Kasa = 9,
    KendiCekim = 10,
    KendiSenedim = 11,
    Konsinye = 12,
    KrediKartı = 13,
    MusteriCeki = 14,
    MusteriSenedi = 15,
    Normal = 16,
    Pos = 17,
    ServisFisi = 18,
    Tevkifat = 19
}
