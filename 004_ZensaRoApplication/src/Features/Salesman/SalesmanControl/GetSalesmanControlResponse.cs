/*
 * Carries the SalesmanControlDto rows returned by the control lookup handler.
 */
namespace ZensaRo.Application.Features.Salesman.SalesmanControl;

public class GetSalesmanControlResponse
{
    public List<SalesmanControlDto> Data { get; set; }
}
