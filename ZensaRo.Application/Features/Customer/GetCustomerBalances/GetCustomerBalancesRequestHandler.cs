/*
 * Returns a customer's balance figures through ICustomerRepository.GetCustomerBalanceIdAsync,
 * after requiring both the Cari and CariKartGor permissions. Only the Balance value of each
 * repository row is copied into a CustomerBalanceDto.
 */
using ZensaRo.Application.Exceptions;
using ZensaRo.Application.Features.Customer.GetCustomerBalances;
using ZensaRo.Domain.Repositories;
using ZensaRo.Application.Models;
using ZensaRo.Application.Models.Customer.Dtos;
using ZensaRo.Application.Services;
using ZensaRo.Domain.Interfaces;
using MediatR;

namespace ZensaRo.Application.Features.Customer.GetCustomerBalances;

public class GetCustomerBalancesRequestHandler : IRequestHandler<GetCustomerBalancesRequest, Response<GetCustomerBalancesResponse>>
{
    private readonly UserPermissionService _permission;
    private readonly ICustomerRepository _customerRepository;
    public GetCustomerBalancesRequestHandler(IStoredProcedureRepository storedProcedureRepository, UserPermissionService permission,ICustomerRepository customerRepository)
    {
        _permission = permission;
        _customerRepository = customerRepository;
    }

    public async Task<Response<GetCustomerBalancesResponse>> Handle(GetCustomerBalancesRequest request, CancellationToken cancellationToken)
    {
        try
        {
            if (!_permission.UserPermissions.Cari)
                throw new ForbiddenException();

            if (!_permission.UserPermissions.CariKartGor)
                throw new ForbiddenException();
            
           
            // No emptiness check follows, so when the repository returns no rows the response is a
            // success with an empty Data list, unlike the procedure-based balance handler, which
            // fails on empty.
            var data = await _customerRepository.GetCustomerBalanceIdAsync(request.ID);
           
            return Response<GetCustomerBalancesResponse>.SuccessResult(new GetCustomerBalancesResponse
            {
                Data = data.Select(x => new CustomerBalanceDto
                {
                    Balance = x.Balance
                }).ToList()
            });
        }
        catch (Exception ex)
        {
            // Permission failures and repository exceptions both end here as a failed Response
            // with the generic prefix.
            return Response<GetCustomerBalancesResponse>.Fail("Beklenmedik bir hata oluştu: " + ex.Message);
        }
    }
}
