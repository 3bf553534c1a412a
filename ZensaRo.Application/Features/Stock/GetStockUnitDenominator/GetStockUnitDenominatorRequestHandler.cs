/*
 * Returns the conversion denominator for a stock unit. After the stock permission check, it runs
 * p_StokBirimPaydaGetir with the stock ID and unit code. A missing result is not reported as not
 * found; it comes back as 0 inside a success response.
 */
using ZensaRo.Application.Exceptions;
using ZensaRo.Application.Services;
using ZensaRo.Domain.Interfaces;
using ZensaRo.Domain.Repositories;
using MediatR;

namespace ZensaRo.Application.Features.Stock.GetStockUnitDenominator;

public class GetStockUnitDenominatorRequestHandler : IRequestHandler<GetStockUnitDenominatorRequest, Models.Response<GetStockUnitDenominatorResponse>>
{
    private readonly IStoredProcedureRepository _storedProcedureRepository;
    private readonly UserPermissionService _permission;
    public GetStockUnitDenominatorRequestHandler(IStoredProcedureRepository storedProcedureRepository, UserPermissionService permission, IStockRepository stockRepository)
    {
        _storedProcedureRepository = storedProcedureRepository;
        _permission = permission;
    }

    public async Task<Models.Response<GetStockUnitDenominatorResponse>> Handle(GetStockUnitDenominatorRequest request, CancellationToken cancellationToken)
    {
        try
        {
            if (_permission.UserPermissions.Stok == false)
            {
                throw new ForbiddenException();
            }

            // UnitCode may be null and is passed through unchanged under the BirimKodu parameter.
            Dictionary<string, object?> parameters = new()
            {
                    ["StokID"] = request.StockID,
                    ["BirimKodu"] = request.UnitCode
            };

            var response = await _storedProcedureRepository.ExecuteQueryAsync<decimal>("p_StokBirimPaydaGetir", parameters);

            // Only the first returned value is used. A null response, null data or zero rows all
            // give 0; for example, rows 12 and 5 give 12, and no rows give 0.
            var payda = response?.Data?.FirstOrDefault() ?? 0;

            return Models.Response<GetStockUnitDenominatorResponse>.SuccessResult(new()
            {
                Payda = payda
            });
        }
        catch (System.Exception ex)
        {
            return Models.Response<GetStockUnitDenominatorResponse>.Fail(new[] { $"Beklenmedik bir hata oluştu: {ex.Message}" });
        }
    }
}
