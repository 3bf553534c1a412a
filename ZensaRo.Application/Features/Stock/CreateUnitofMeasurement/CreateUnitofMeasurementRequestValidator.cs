/*
 * A FluentValidation validator for the unit request whose constructor registers no rules, so every
 * instance passes.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.Stock.CreateUnitofMeasurement
{
    public class CreateUnitofMeasurementRequestValidator : AbstractValidator<CreateUnitofMeasurementRequest>
    {
        public CreateUnitofMeasurementRequestValidator()
        {

        }
    }
}
