/*
 * FluentValidation validator for the receipt status request, with an empty rule set.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.Settings.GetReceiptStatuses;

public class GetReceiptStatusesRequestValidator : AbstractValidator<GetReceiptStatusesRequest>
{
    public GetReceiptStatusesRequestValidator()
    {

    }
}
