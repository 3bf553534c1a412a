/*
 * Deletes route-list entries for one user and day through ICustomerRepository.DeleteRouteListesi,
 * after checking the Cari permission. A zero return count is treated as failure. Exceptions are
 * sorted by type: a GlobalException yields a fixed permission-denied message, and anything else
 * yields a generic prefix plus the exception text.
 */
using ZensaRo.Application.Exceptions;
using ZensaRo.Domain.Repositories;
using ZensaRo.Application.Models;
using ZensaRo.Application.Services;
using ZensaRo.Domain.Interfaces;
using FluentValidation;
using MediatR;

namespace ZensaRo.Application.Features.Customer.DeleteCustomerRoute;

public class DeleteCustomerRouteRequestHandler : IRequestHandler<DeleteCustomerRouteRequest, Response<DeleteCustomerRouteResponse>>
{
    private readonly UserPermissionService _permission;
    private readonly ICustomerRepository _customerRepository;

    public DeleteCustomerRouteRequestHandler(
        IStoredProcedureRepository storedProcedureRepository,
        UserPermissionService permission,
        ICustomerRepository customerRepository)
    {
        _permission = permission;
        _customerRepository = customerRepository;
    }

    public async Task<Response<DeleteCustomerRouteResponse>> Handle(DeleteCustomerRouteRequest request, CancellationToken cancellationToken)
    {
        try
        {
            if (!_permission.UserPermissions.Cari)
                throw new GlobalException("Bu işlemi yapma yetkiniz bulunmuyor.");

            var result = await _customerRepository.DeleteRouteListesi(request.UserName,request.Day);

            // For example, a count of 3 passes. A count of 0 throws, and the catch below returns
            // the generic prefix followed by this not-found message.
            if (result == 0)
                throw new Exception("Kayıtlar silinemedi veya bulunamadı.");

            return Response<DeleteCustomerRouteResponse>.SuccessResult(new DeleteCustomerRouteResponse
            {
                IsSuccess = true,
                Message = "Kayıt başarıyla silindi." 
            });
        }
        catch (GlobalException ex)
        {
            return Response<DeleteCustomerRouteResponse>.Fail("Bu işlemi yapma yetkiniz bulunmuyor.");
        }
        catch (Exception ex)
        {
            return Response<DeleteCustomerRouteResponse>.Fail("Beklenmedik bir hata oluştu: " + ex.Message);
        }
    }
}
