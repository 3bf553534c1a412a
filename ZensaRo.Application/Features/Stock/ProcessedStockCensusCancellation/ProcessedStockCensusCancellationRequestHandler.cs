/*
 * Cancels a processed stock count for a given date. It checks the StokStokSayim permission, passes
 * the request date to IStockRepository.ProcessedStockCensusCancellation, and returns that call's
 * result as IsSuccess. Any exception, including a failed permission check, becomes a failed
 * Response carrying the exception message.
 */
using ZensaRo.Application.Exceptions;
using ZensaRo.Application.Models;
using ZensaRo.Application.Services;
using ZensaRo.Domain.Interfaces;
using ZensaRo.Domain.Repositories;
using MediatR;

namespace ZensaRo.Application.Features.Stock.ProcessedStockCensusCancellation
{
    public class ProcessedStockCensusCancellationRequestHandler : IRequestHandler<ProcessedStockCensusCancellationRequest, Response<ProcessedStockCensusCancellationResponse>>
    {
        private readonly UserPermissionService _permission;
        private readonly IStockRepository _stockRepository;

        public ProcessedStockCensusCancellationRequestHandler(
            IStoredProcedureRepository storedProcedureRepository,
            UserPermissionService permission,
            IStockRepository stockRepository)
        {
            _permission = permission;
            _stockRepository = stockRepository;
        }
        public async Task<Response<ProcessedStockCensusCancellationResponse>> Handle(ProcessedStockCensusCancellationRequest request, CancellationToken cancellationToken)
        {
            try
            {
                // The throw sits inside the try. A caller without the count permission therefore
                // gets the generic failure message from the catch, not a separate forbidden
                // result.
                if (!_permission.UserPermissions.StokStokSayim) { throw new ForbiddenException(); }

                // The repository's return value is copied straight into IsSuccess, with no further
                // check here.
                var result = await _stockRepository.ProcessedStockCensusCancellation(request.Date);

                return Response<ProcessedStockCensusCancellationResponse>.SuccessResult(new ProcessedStockCensusCancellationResponse
                {
                    IsSuccess = result
                });
            }
            catch (Exception ex)
            {
                return Response<ProcessedStockCensusCancellationResponse>.Fail("Beklenmedik bir hata oluştu: " + ex.Message);
            }
        }
    }

}
