/*
 * Lists the exemption codes of one group for a user who holds the stock permission. It reads the
 * rows from IStockRepository, maps each one to an ExemptionCodeDto and returns them. Every
 * exception is caught and returned as a failed Response.
 */
using ZensaRo.Application.Exceptions;
using ZensaRo.Application.Models;
using ZensaRo.Application.Models.Stock.Dtos;
using ZensaRo.Application.Services;
using ZensaRo.Domain.Interfaces;
using ZensaRo.Domain.Repositories;
using MediatR;

namespace ZensaRo.Application.Features.Stock.GetExemptionCode;

public class GetExemptionCodeRequestHandler : IRequestHandler<GetExemptionCodeRequest, Response<GetExemptionCodeResponse>>
{
    private readonly UserPermissionService _permission;
    private readonly IStockRepository _stockRepository;
    public GetExemptionCodeRequestHandler(IStoredProcedureRepository storedProcedureRepository, UserPermissionService permission, IStockRepository stockRepository, IGeneralRepository generalRepository)
    {
        _permission = permission;
        _stockRepository = stockRepository;
    }
    
    public async Task<Response<GetExemptionCodeResponse>> Handle(GetExemptionCodeRequest request, CancellationToken cancellationToken)
    {
        try
        {
            // Only the general stock permission is checked here, not the stock report permission.
            if (!_permission.UserPermissions.Stok)
            {
                throw new ForbiddenException();
            }
            var result = await _stockRepository.GetExemptionCodeListAsync(request.GroupCode);
            // Only a null result raises the not-found exception, so an empty list still comes back
            // as a successful empty Data list.
            if (result == null)
            {
                throw new NoRecordsCanBeFoundAccordingToTheFiltersYouHaveSentException("Göndermiş olduğunuz filtrelere " + request.GroupCode + " bulunamadı.");
            }
            var list = result.Select(stock => new ExemptionCodeDto
            {
                Code = stock.Kodu, 
                Group = stock.Grubu, 
                ID = stock.ID, 
                Name = stock.Adi, 
                Rate = stock.Orani 
            }).ToList();
            var response = new GetExemptionCodeResponse
            {
                Data = list
            };
            return Response<GetExemptionCodeResponse>.SuccessResult(response);
        }
        catch (Exception ex)
        {
            // The not-found and forbidden cases both end here, so the caller receives the fixed
            // prefix followed by that exception's message.
            return Response<GetExemptionCodeResponse>.Fail(["Beklenmedik bir hata oluştu: " + ex.Message]);
        }
    }
}
