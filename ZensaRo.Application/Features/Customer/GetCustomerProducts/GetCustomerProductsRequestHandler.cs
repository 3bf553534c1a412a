/*
 * Returns the products linked to one record. After the Cari and CariKartGor checks it runs
 * p_CariUrunleri with the request ID, maps each CariUrunler row to a CustomerProductsDto and
 * returns the list in a success Response. Unlike the route and description handlers, it uses the
 * generic stored-procedure repository rather than the customer repository. Any exception,
 * including the forbidden and no-rows ones, becomes a failed Response.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using ZensaRo.Application.Exceptions;
using ZensaRo.Application.Models;
using ZensaRo.Domain.Interfaces;
using ZensaRo.Application.Services;
using ZensaRo.Application.Models.Customer.Dtos;
using MediatR;

namespace ZensaRo.Application.Features.Customer.GetCustomerProducts
{
    public class GetCustomerProductsRequestHandler
        : IRequestHandler<GetCustomerProductsRequest, Response<GetCustomerProductsResponse>>
    {
        private readonly IStoredProcedureRepository _storedProcedureRepository;
        private readonly UserPermissionService _permission;

        public GetCustomerProductsRequestHandler(
            IStoredProcedureRepository storedProcedureRepository,
            UserPermissionService permission)
        {
            _storedProcedureRepository = storedProcedureRepository;
            _permission = permission;
        }

        public async Task<Response<GetCustomerProductsResponse>> Handle(
            GetCustomerProductsRequest request, CancellationToken cancellationToken)
        {
            try
            {
                if (!_permission.UserPermissions.Cari) throw new ForbiddenException();
                if (!_permission.UserPermissions.CariKartGor) throw new ForbiddenException();

                // Values are typed object? so the same dictionary shape can carry ints, strings or
                // null.
                var parameters = new Dictionary<string, object?>
                {
                    { "ID", request.ID },
                };

                var result = await _storedProcedureRepository.ExecuteQueryAsync<Models.Customer.Entity.CariUrunler>("p_CariUrunleri", parameters);

                // A null result wrapper, null Data or an empty collection all count as no records
                // and raise the not-found exception.
                if (result?.Data == null || !result.Data.Any())
                    throw new NoCustomerProductsFoundException("Göndermiş olduğunuz filtrelere göre kayıt bulunamamaktadır.");

                // Field names change, for example MarkaId to BrandId, Yili to Year and KM to
                // Mileage; the values themselves are assigned without conversion.
                var mapped = result.Data.Select(x => new CustomerProductsDto
                {
                    Id = x.Id,
                    BrandId = x.MarkaId,
                    ModelId = x.ModelId,
                    ImeiNumber = x.ImeiNo,
                    PlateNumber = x.PlakaNo,
                    SerialNumber = x.SeriNo,
                    Year = x.Yili,
                    Mileage = x.KM,
                    PurchaseStartDate = x.SatinAlmaBaslangic,
                    PurchaseEndDate = x.SatinAlmaBitis,
                    CustomerId = x.CariID
                }).ToList();

                var response = new GetCustomerProductsResponse
                {
                    Data = mapped
                };

                return Response<GetCustomerProductsResponse>.SuccessResult(response);
            }
            catch (Exception ex)
            {
                // ex.Message is appended to the fixed prefix, so the not-found text thrown above
                // reaches the caller inside the failure message.
                return Response<GetCustomerProductsResponse>.Fail($"Beklenmedik bir hata oluştu: {ex.Message}");
            }
        }
    }
}
