/*
 * Wraps the SalesmanDto list produced by the list handler into one response.
 */
using ZensaRo.Application.Models.Salesman.Dtos;

namespace ZensaRo.Application.Features.Salesman.GetSalesman;

public class GetSalesmanResponse
{
    public List<SalesmanDto> Data { get; set; }
}
