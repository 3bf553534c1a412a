/*
 * Validator for GetWarehousesWithCodeRequest with no rules; it accepts every request.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.Stock.GetWarehousesWithCode;

public class GetWarehousesWithCodeRequestValidator : AbstractValidator<GetWarehousesWithCodeRequest>
{
    public GetWarehousesWithCodeRequestValidator()
    {

    }
}
