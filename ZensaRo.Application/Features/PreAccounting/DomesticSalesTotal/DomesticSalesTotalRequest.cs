/*
 * MediatR request for the domestic sales report; its handler parses the date strings, and the
 * times are optional.
 */
using ZensaRo.Application.Models;
using MediatR;

namespace ZensaRo.Application.Features.PreAccounting.DomesticSalesTotal;

public class DomesticSalesTotalRequest : IRequest<Response<DomesticSalesTotalResponse>>
{
    public string StartDate { get; set; } = string.Empty;

    public string EndDate { get; set; } = string.Empty;
    public string? StartTime { get; set; }
    public string? EndTime { get; set; }
}
