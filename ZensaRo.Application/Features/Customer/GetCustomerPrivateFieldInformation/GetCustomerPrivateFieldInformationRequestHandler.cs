/*
 * Returns the custom field values of one module record. After the Cari and CariKartGor checks it
 * runs p_DinamikKayitlariGetir with ModulID and Modul, maps each CariOzelAlanBilgilerini row to a
 * CustomerPrivateFieldInformationDto and returns them in a success Response. No rows raises
 * NoCustomerPrivateFieldsFoundException, and the catch block turns that and every other exception
 * into a failed Response that carries the exception message.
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

namespace ZensaRo.Application.Features.Customer.GetCustomerPrivateFieldInformation
{
    public class GetCustomerPrivateFieldInformationRequestHandler
        : IRequestHandler<GetCustomerPrivateFieldInformationRequest, Response<GetCustomerPrivateFieldInformationResponse>>
    {
        private readonly IStoredProcedureRepository _storedProcedureRepository;
        private readonly UserPermissionService _permission;

        public GetCustomerPrivateFieldInformationRequestHandler(
            IStoredProcedureRepository storedProcedureRepository,
            UserPermissionService permission)
        {
            _storedProcedureRepository = storedProcedureRepository;
            _permission = permission;
        }

        public async Task<Response<GetCustomerPrivateFieldInformationResponse>> Handle(
            GetCustomerPrivateFieldInformationRequest request, CancellationToken cancellationToken)
        {
            try
            {
                if (!_permission.UserPermissions.Cari) throw new ForbiddenException();
                if (!_permission.UserPermissions.CariKartGor) throw new ForbiddenException();

                // Modul is added even when null, which the object? value type allows.
                var parameters = new Dictionary<string, object?>
                {
                    { "ModulID", request.ModulID },
                    { "Modul", request.Modul },
                };

                var result = await _storedProcedureRepository.ExecuteQueryAsync<Models.Customer.Entity.CariOzelAlanBilgilerini>("p_DinamikKayitlariGetir", parameters);

                // A null wrapper, null Data or zero rows all lead to the not-found exception.
                if (result?.Data == null || !result.Data.Any())
                    throw new NoCustomerPrivateFieldsFoundException("Göndermiş olduğunuz filtrelere göre kayıt bulunamamaktadır.");

                // ID, KontrolID, Deger and Tur become Id, ControlId, Value and Type; no value is
                // transformed.
                var mapped = result.Data.Select(x => new CustomerPrivateFieldInformationDto
                {
                    Id = x.ID,
                    ModuleId = x.ModulID,
                    ControlId = x.KontrolID,
                    Value = x.Deger,
                    Type = x.Tur
                }).ToList();

                var response = new GetCustomerPrivateFieldInformationResponse
                {
                    Data = mapped
                };

                return Response<GetCustomerPrivateFieldInformationResponse>.SuccessResult(response);
            }
            catch (Exception ex)
            {
                // The failure text is the fixed prefix plus ex.Message, so a ForbiddenException
                // also comes back here as a failed Response.
                return Response<GetCustomerPrivateFieldInformationResponse>.Fail($"Beklenmedik bir hata oluştu: {ex.Message}");
            }
        }
    }
}
