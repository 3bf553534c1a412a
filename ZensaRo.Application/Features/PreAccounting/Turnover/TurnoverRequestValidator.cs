/*
 * Rejects empty start or end date strings. The handler parses their format and the optional times.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.PreAccounting.Turnover;

public class TurnoverRequestValidator : AbstractValidator<TurnoverRequest>
{
    public TurnoverRequestValidator()
    {
        RuleFor(x => x.StartDate).NotEmpty();
        RuleFor(x => x.EndDate).NotEmpty();
    }
}
