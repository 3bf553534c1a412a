/*
 * Returns a stock item's code, name and balance, with one row per warehouse and serial number,
 * after the same two stock permission checks used by the card queries. The entity comes from
 * IStockRepository by request.ID and is copied into StBalanceDto; any exception becomes a Fail
 * response.
 */
using ZensaRo.Application.Exceptions;
using ZensaRo.Application.Models.Stock.Dtos;
using ZensaRo.Application.Services;
using ZensaRo.Domain.Interfaces;
using ZensaRo.Domain.Repositories;
using FluentValidation;
using MediatR;
using System.Data;

namespace ZensaRo.Application.Features.Stock.GetByBalanceToStock
{
    public class GetByBalanceToStockRequestHandler : IRequestHandler<GetByBalanceToStockRequest, Models.Response<GetByBalanceToStockResponse>>
    {
        private IStockRepository _stockRepository;

        private UserPermissionService _permission;
        public GetByBalanceToStockRequestHandler(IStoredProcedureRepository storedProcedureRepository, UserPermissionService permission, IStockRepository stockRepository)
        {
            _permission = permission;
            _stockRepository = stockRepository;
        }

        public async Task<Models.Response<GetByBalanceToStockResponse>> Handle(GetByBalanceToStockRequest request, CancellationToken cancellationToken)
        {
            try
            {
                // The stock module flag and the stock-card view flag must both be set before the
                // balance is read.
                if (!_permission.UserPermissions.Stok) throw new ForbiddenException();
                if (!_permission.UserPermissions.StokStokKartiGor) throw new ForbiddenException();


                // A null entity means no record exists for request.ID. It is reported through the
                // not-found exception, which the catch below turns into a Fail response.
                var data = await _stockRepository.GetByBalanceToStockIdAsync(request.ID);
                if (data == null) throw new NoRecordsCanBeFoundAccordingToTheFiltersYouHaveSentException("Göndermiş olduğunuz filtrelere Kayıt bulunamadı.");

                // The total Balance is taken as stored on the entity, not summed here from the
                // serial rows. Each StBakiyeSeri row becomes one StBalanceSerialDto, and a null
                // StBakiyeSeri would throw and end in the catch.
                var response = Models.Response<GetByBalanceToStockResponse>.SuccessResult(new GetByBalanceToStockResponse
                {
                    Data = new StBalanceDto
                    {
                        StockCode = data.StokKod,
                        StockName = data.StokIsim,
                        Balance = data.Bakiye,
                        StBalanceSerialDto = data.StBakiyeSeri.Select(s => new StBalanceSerialDto
                        {
                            WarehouseCode = s.DepoKod,
                            WarehouseName = s.DepoIsim,
                            SerialNumber = s.SeriNo,
                            Balance = s.Bakiye,
                            Description1 = s.Aciklama1,
                            Description2 = s.Aciklama2,
                            Description3 = s.Aciklama3,
                            Description4 = s.Aciklama4,
                        }).ToList()
                    }
                });

                return response;
            }
            catch (Exception e)
            {
                // Permission and not-found exceptions land here too, so the caller always gets a
                // Response with the fixed prefix followed by the exception message.
                return Models.Response<GetByBalanceToStockResponse>.Fail(["Beklenmedik bir hata oluştu: " + e.Message]);
            }
        }


    }
}
