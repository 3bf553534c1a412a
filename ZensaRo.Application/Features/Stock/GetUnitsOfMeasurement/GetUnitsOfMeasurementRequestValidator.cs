/*
 * Validator for the unit list request; it has no rules and accepts every request.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.Stock.GetUnitsOfMeasurement;

public class GetUnitsOfMeasurementRequestValidator : AbstractValidator<GetUnitsOfMeasurementRequest>
{
    public GetUnitsOfMeasurementRequestValidator()
    {

    }
}
