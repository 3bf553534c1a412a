/*
 * Saves each entry of a route list through the p_RouteListesiKaydet stored procedure and returns
 * the IDs it yields. The handler requires the Cari permission, then calls the procedure once per
 * entry in list order. The first scalar value of each call becomes that entry's ID. Any exception
 * ends the whole request as a failed Response.
 */
using ZensaRo.Application.Exceptions;
using ZensaRo.Application.Features.Customer.CreateCustomerTransaction;
using ZensaRo.Application.Models;
using ZensaRo.Application.Models.Currency.Dtos;
using ZensaRo.Application.Services;
using ZensaRo.Domain.Interfaces;
using MediatR;
using Microsoft.AspNetCore.Http;

namespace ZensaRo.Application.Features.Customer.CreateCustomerRoute
{
    public class CreateCustomerRouteRequestHandler : IRequestHandler<CreateCustomerRouteRequest, Response<CreateCustomerRouteResponse>>
    {
        private readonly IStoredProcedureRepository _storedProcedureRepository;
        private readonly UserPermissionService _permission;
        public CreateCustomerRouteRequestHandler(IStoredProcedureRepository storedProcedureRepository, UserPermissionService permission)
        {
            _storedProcedureRepository = storedProcedureRepository;
            _permission = permission;
        }

        public async Task<Response<CreateCustomerRouteResponse>> Handle(CreateCustomerRouteRequest request, CancellationToken cancellationToken)
        {
            try
            {
                // Thrown inside the try, so it comes back as a failed Response.
                if (_permission.UserPermissions.Cari == false) { throw new ForbiddenException(); }

                var rt = 0;
                var rtlist = new List<int>();
                // An empty list skips the loop and returns success with an empty ID list.
                if (request.RouteLists.Count() > 0)
                {
                    foreach (var item in request.RouteLists)
                    {
                        var parameters = new Dictionary<string, object>
                        {
                            { "CariID", item.CustomerID },
                            { "CariKod", item.CustomerCode },
                            { "CariIsim", item.CustomerName },
                            { "Kullanici", item.User },
                            { "Gun", item.Day },
                        };
                        var result = await _storedProcedureRepository.ExecuteScalarAsync<int>("p_RouteListesiKaydet", parameters);
                        // First throws when a call yields no value, and the catch then fails the
                        // whole request. Procedure calls already made for earlier entries are not
                        // undone here.
                        rt = result.Data.First();
                        rtlist.Add(rt);
                        rt = 0;
                    }
                }

                return Response<CreateCustomerRouteResponse>.SuccessResult(new CreateCustomerRouteResponse { CustomerRouteId = rtlist });
            }
            catch (Exception e)
            {
                return Response<CreateCustomerRouteResponse>.Fail(["Beklenmedik bir hata oluştu: " + e.Message,]);
            }
        }
    }
}
