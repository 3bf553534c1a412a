/*
 * Returns supplier rows from p_StokTedarikcileriGetir, mapped to StockSupplierDto. Two permission
 * flags are checked first. A false flag throws ForbiddenException, which the catch converts into a
 * failed Response, as it does any query error.
 */
using ZensaRo.Application.Exceptions;
using ZensaRo.Application.Models;
using ZensaRo.Application.Models.Stock.Dtos;
using ZensaRo.Application.Models.Stock.Entity;
using ZensaRo.Application.Services;
using ZensaRo.Domain.Interfaces;
using MediatR;

namespace ZensaRo.Application.Features.Stock.GetStockSuppliers;

public class GetStockSuppliersRequestHandler : IRequestHandler<GetStockSuppliersRequest, Response<GetStockSuppliersResponse>>
{
    private readonly IStoredProcedureRepository _storedProcedureRepository;
    private readonly UserPermissionService _permission;
    public GetStockSuppliersRequestHandler(IStoredProcedureRepository storedProcedureRepository, UserPermissionService permission)
    {
        _storedProcedureRepository = storedProcedureRepository;
        _permission = permission;
    }

    public async Task<Response<GetStockSuppliersResponse>> Handle(GetStockSuppliersRequest request, CancellationToken cancellationToken)
    {
        try
        {
            // Stok is checked before StokStokKartiGor. Either being false ends the handler before
            // the query.
            if (!_permission.UserPermissions.Stok)
            {
                throw new ForbiddenException();
            }
            if (!_permission.UserPermissions.StokStokKartiGor)
            {
                throw new ForbiddenException();
            }
            var stockSuppliersList = await _storedProcedureRepository.ExecuteQueryAsync<StokTedatikcileri>("p_StokTedarikcileriGetir", new Dictionary<string, object> { { "ID", request.ID } });

            // Each returned row keeps only five fields: customer code and name, stock id,
            // supplier-link id and supply days.
            var getStockSuppliersDto = stockSuppliersList.Data
            .Select(x => new StockSupplierDto
            {
                CustomerCode = x.CariKodu,
                CustomerName = x.CariIsmi,
                StockID = x.StokID,
                StockSupplierID = x.StokTedarikciID,
                SupplyDay = x.TedarikGunu
            })
            .ToList();

            // An empty Data list still produces a success, unlike the price handlers, which throw
            // on no rows.
            var response = new GetStockSuppliersResponse
            {
                Data = getStockSuppliersDto,
            };

            return Response<GetStockSuppliersResponse>.SuccessResult(response);

        }
        catch (Exception ex)
        {
            // The message is the fixed Turkish prefix plus the caught exception's text.
            return Response<GetStockSuppliersResponse>.Fail(new[] { $"Beklenmedik bir hata oluştu: {ex.Message}" });
        }
    }
}
