/*
 * Parameterless request for the full list of units of measure.
 */
using ZensaRo.Application.Models;
using MediatR;

namespace ZensaRo.Application.Features.Stock.GetUnitsOfMeasurement;

public class GetUnitsOfMeasurementRequest : IRequest<Response<GetUnitsOfMeasurementResponse>>
{
}
