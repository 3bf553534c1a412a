/*
 * Returns cash balance rows for a customer by running p_CariBakiye_Nakit with the request's ID and
 * mapping each CariBakiyesiNakit row to a CustomerBalancesCashDto. As in the sibling handlers,
 * both permission flags are checked before the query and an empty result is turned into an
 * exception. Every exception in the try is returned as a Fail response with the Turkish prefix and
 * its message.
 */
using ZensaRo.Application.Exceptions;
using ZensaRo.Application.Models;
using ZensaRo.Application.Services;
using ZensaRo.Domain.Common;
using ZensaRo.Domain.Interfaces;
using MediatR;

namespace ZensaRo.Application.Features.Customer.GetCustomerBalances;

public class GetCustomerBalancesCashRequestHandler : IRequestHandler<GetCustomerBalancesCashRequest, Response<GetCustomerBalancesCashResponse>>
{
    private readonly IStoredProcedureRepository _storedProcedureRepository;
    private readonly UserPermissionService _permission;
    public GetCustomerBalancesCashRequestHandler(IStoredProcedureRepository storedProcedureRepository, UserPermissionService permission )
    {
        _storedProcedureRepository = storedProcedureRepository;
        _permission = permission;
    }

    public async Task<Response<GetCustomerBalancesCashResponse>> Handle(GetCustomerBalancesCashRequest request, CancellationToken cancellationToken)
    {
        try
        {
        // Both Cari and CariKartGor must be true before the procedure runs.
        if (!_permission.UserPermissions.Cari)
                { throw new ForbiddenException();
             }


        if (!_permission.UserPermissions.CariKartGor)
        
                { throw new ForbiddenException();
             }
            var parameters = new Dictionary<string, object?>
            {
                { "ID", request.ID }
            };

            var result = await _storedProcedureRepository
                .ExecuteQueryAsync<Application.Models.Customer.Entity.CariBakiyesiNakit>("p_CariBakiye_Nakit", parameters);

            // No rows, a null result or null Data raise NoCustomerBalancesFoundException and end
            // as a failure response.
            if (result == null || result.Data == null || !result.Data.Any())
            {
                throw new NoCustomerBalancesFoundException("Göndermiş olduğunuz filtrelere göre kayıt bulunamamaktadır.");
            }

            // Debit, credit, balance and carried-over values are copied as returned, with nothing
            // summed or recomputed here; BAS maps to DocumentType unchanged.
            var customerBalancesCashDto = result.Data.Select(x => new Models.Customer.Dtos.CustomerBalancesCashDto
            {

                Currency = x.Birim,  
                DocumentType = x.BAS,                  
                Debit = x.Borc,  
                Credit = x.Alacak,  
                Balance = x.Bakiye,  
                CarriedOver = x.Devir  
                })
            .ToList();


            return Response<GetCustomerBalancesCashResponse>
                .SuccessResult(new GetCustomerBalancesCashResponse
                {
                    Data = customerBalancesCashDto
                });
        }
        catch (Exception ex)
        {
           return Response<GetCustomerBalancesCashResponse>.Fail(new string[] { "Beklenmedik bir hata oluştu: " + ex.Message });
        }
    }
}
