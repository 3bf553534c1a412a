/*
 * Cancels the stock count for a date when the user holds the StokStokSayim permission, and reports
 * through IsSuccess whether the repository call returned true. Any exception, including the
 * ForbiddenException from the permission check, comes back as a Fail response.
 */
using ZensaRo.Application.Exceptions;
using ZensaRo.Application.Models;
using ZensaRo.Application.Services;
using ZensaRo.Domain.Interfaces;
using ZensaRo.Domain.Repositories;
using MediatR;

namespace ZensaRo.Application.Features.Stock.StockCensusCancellation
{
    public class StockCensusCancellationRequestHandler : IRequestHandler<StockCensusCancellationRequest, Response<StockCensusCancellationResponse>>
    {
        private readonly UserPermissionService _permission;
        private readonly IStockRepository _stockRepository;


        public StockCensusCancellationRequestHandler(
            IStoredProcedureRepository storedProcedureRepository,
            UserPermissionService permission,
            IStockRepository stockRepository)
        {
            _permission = permission;
            _stockRepository = stockRepository;
        }

        public async Task<Response<StockCensusCancellationResponse>> Handle(StockCensusCancellationRequest request, CancellationToken cancellationToken)
        {
            try
            {
                if (_permission.UserPermissions.StokStokSayim == false)
                {
                    throw new ForbiddenException();
                }

                // The repository result drives the response. True leaves Description empty, and
                // anything else sets the not-found text. Both outcomes go out through
                // SuccessResult, so the Response status alone does not show whether a count was
                // cancelled.
                var result = await _stockRepository.StockCensusCancellation(request.Date);

                var stockCensusCancellationResponse = new StockCensusCancellationResponse
                {
                    IsSuccess = result,
                    Description = result == true ? "" : "Göndermiş Olduğunuz Verilere Göre Kayıt Bulunamadı"
                };

                return Response<StockCensusCancellationResponse>.SuccessResult(stockCensusCancellationResponse);
            }
            catch (Exception ex)
            {
                return Response<StockCensusCancellationResponse>.Fail(new[] { $"Beklenmedik bir hata oluştu: {ex.Message}" });
            }
        }
    }
}
