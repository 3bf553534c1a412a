/*
 * Carries the handler's outcome: a completion flag and the IDs of the created stock movements.
 */
namespace ZensaRo.Application.Features.Stock.EnterTheCountDifferenceIntoTheStockTransaction;

public class EnterTheCountDifferenceIntoTheStockTransactionResponse
{
    public bool Completed { get; set; } = true;
    public List<int> StokHareketIds {get;set;} = new();
}
