/*
 * Input for CheckListRequestHandler: raw date and time strings that the handler parses, and a flag
 * that, when true, keeps only invoices whose Aciklama3 is empty, null or 'Fatura'.
 */
using ZensaRo.Application.Models;
using MediatR;

namespace ZensaRo.Application.Features.RestaurantReport.CheckList;

public class CheckListRequest : IRequest<Response<CheckListResponse>>
{
    public string StartDate { get; set; } = string.Empty;

    public string EndDate { get; set; } = string.Empty;

    public string? StartTime { get; set; }

    public string? EndTime { get; set; }

    public bool ExcludeCashReceipts { get; set; } = false;
}
