/*
 * Handles the route request: after two permission checks it asks the customer repository for the
 * route list of the given user and day, maps each row to a RouteList and wraps the list in a
 * success Response. A null or empty result is treated as an error, and the catch block turns every
 * exception, including the permission and empty-result ones, into a failed Response.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using ZensaRo.Application.Exceptions;
using ZensaRo.Application.Models;
using ZensaRo.Domain.Interfaces;
using ZensaRo.Application.Services;
using ZensaRo.Domain.Repositories;
using ZensaRo.Application.Models.Currency.Dtos;
using MediatR;

namespace ZensaRo.Application.Features.Customer.GetCustomerRoute
{
    public class GetCustomerRouteRequestHandler
        : IRequestHandler<GetCustomerRouteRequest, Response<GetCustomerRouteResponse>>
    {
        private readonly UserPermissionService _permission;
        private readonly ICustomerRepository _customerRepository;

        public GetCustomerRouteRequestHandler(
            IStoredProcedureRepository storedProcedureRepository,
            UserPermissionService permission, ICustomerRepository customerRepository)
        {
            _permission = permission;
            _customerRepository = customerRepository;
        }

        public async Task<Response<GetCustomerRouteResponse>> Handle(
            GetCustomerRouteRequest request, CancellationToken cancellationToken)
        {
            try
            {
                if (!_permission.UserPermissions.Cari) throw new ForbiddenException();
                // This query is gated by Cari together with CariKartGor, not by the transaction
                // flag.
                if (!_permission.UserPermissions.CariKartGor) throw new ForbiddenException();

                var result = await _customerRepository.GetRouteListesi(request.UserName, request.Day);

                // Null or zero rows throws NoCustomerProductsFoundException, so the caller gets a
                // failure message instead of an empty list.
                if (result == null || !result.Any())
                    throw new NoCustomerProductsFoundException("Göndermiş olduğunuz filtrelere göre kayıt bulunamamaktadır.");

                // Source names differ from RouteList names, for example CariID becomes CustomerID
                // and Gun becomes Day; ID is copied as is.
                var mappedData = result.Select(x => new RouteList()
                {
                    ID = x.ID,
                    CustomerID = x.CariID,
                    CustomerName = x.CariIsim,
                    CustomerCode = x.CariKod,
                    Day = x.Gun,
                    User = x.Kullanici
                }).ToList();

                var response = new GetCustomerRouteResponse()
                {
                    Data = mappedData
                };

                return Response<GetCustomerRouteResponse>.SuccessResult(response);
            }
            catch (Exception ex)
            {
                return Response<GetCustomerRouteResponse>.Fail($"Beklenmedik bir hata oluştu: {ex.Message}");
            }
        }
    }
}
