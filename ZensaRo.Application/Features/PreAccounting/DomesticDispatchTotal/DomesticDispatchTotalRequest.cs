/*
 * MediatR request for the domestic dispatch report: date strings parsed by its handler, plus
 * optional start and end times.
 */
using ZensaRo.Application.Models;
using MediatR;

namespace ZensaRo.Application.Features.PreAccounting.DomesticDispatchTotal;

public class DomesticDispatchTotalRequest : IRequest<Response<DomesticDispatchTotalResponse>>
{
    public string StartDate { get; set; } = string.Empty;

    public string EndDate { get; set; } = string.Empty;
    public string? StartTime { get; set; }
    public string? EndTime { get; set; }
}
