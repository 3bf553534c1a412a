/*
 * Asks for incoming cash-register movements between two date strings, optionally bounded by start
 * and end times of day.
 */
using ZensaRo.Application.Models;
using MediatR;

namespace ZensaRo.Application.Features.PreAccounting.CashIncomeTotal;

public class CashIncomeTotalRequest : IRequest<Response<CashIncomeTotalResponse>>
{
    public string StartDate { get; set; } = string.Empty;
    public string EndDate { get; set; } = string.Empty;
    public string? StartTime { get; set; }
    public string? EndTime { get; set; }
}
