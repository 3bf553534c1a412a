/*
 * Carries the denominator, which the handler always sets, using 0 when absent.
 */
namespace ZensaRo.Application.Features.Stock.GetStockUnitDenominator;

public class GetStockUnitDenominatorResponse
{
    public decimal? Payda { get; set; }
}
