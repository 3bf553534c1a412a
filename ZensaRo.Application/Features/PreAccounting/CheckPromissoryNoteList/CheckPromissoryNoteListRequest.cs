/*
 * Asks for cheques and promissory notes recorded between two dates, each optionally narrowed by a
 * time of day given as text.
 */
using ZensaRo.Application.Models;
using MediatR;

namespace ZensaRo.Application.Features.PreAccounting.CheckPromissoryNoteList;

public class CheckPromissoryNoteListRequest : IRequest<Response<CheckPromissoryNoteListResponse>>
{
    public string StartDate { get; set; } = string.Empty;
    public string EndDate { get; set; } = string.Empty;
    public string? StartTime { get; set; }
    public string? EndTime { get; set; }
}
