/*
 * Validator for GetWarehousesTableRequest that declares no rules and accepts every request.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.Stock.GetWarehousesTable;

public class GetWarehousesTableRequestValidator : AbstractValidator<GetWarehousesTableRequest>
{
    public GetWarehousesTableRequestValidator()
    {

    }
}
