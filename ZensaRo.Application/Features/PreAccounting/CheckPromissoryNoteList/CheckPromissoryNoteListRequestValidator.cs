/*
 * Requires both dates to be non-empty; their format and the optional times are handled only inside
 * the handler.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.PreAccounting.CheckPromissoryNoteList;

public class CheckPromissoryNoteListRequestValidator : AbstractValidator<CheckPromissoryNoteListRequest>
{
    public CheckPromissoryNoteListRequestValidator()
    {
        RuleFor(x => x.StartDate).NotEmpty();
        RuleFor(x => x.EndDate).NotEmpty();
    }
}
