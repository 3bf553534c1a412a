/*
 * Carries the SalesmanControlDto rows returned by the control lookup handler.
 */
using ZensaRo.Application.Models.Salesman.Dtos;

namespace ZensaRo.Application.Features.Salesman.SalesmanControl;

public class GetSalesmanControlResponse
{
    public List<SalesmanControlDto> Data { get; set; }
}
