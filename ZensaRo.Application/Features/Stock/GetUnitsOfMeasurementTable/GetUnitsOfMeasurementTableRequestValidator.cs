/*
 * Validator for the single-unit request that declares no rules and so accepts any code.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.Stock.GetUnitsOfMeasurementTable;

public class GetUnitsOfMeasurementTableRequestValidator : AbstractValidator<GetUnitsOfMeasurementTableRequest>
{
    public GetUnitsOfMeasurementTableRequestValidator()
    {

    }
}
