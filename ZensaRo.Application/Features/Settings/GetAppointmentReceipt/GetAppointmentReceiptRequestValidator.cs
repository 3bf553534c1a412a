/*
 * FluentValidation validator for the appointment receipt request, with an empty rule set.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.Settings.GetAppointmentReceipt;

public class GetAppointmentReceiptRequestValidator : AbstractValidator<GetAppointmentReceiptRequest>
{
    public GetAppointmentReceiptRequestValidator()
    {

    }
}
