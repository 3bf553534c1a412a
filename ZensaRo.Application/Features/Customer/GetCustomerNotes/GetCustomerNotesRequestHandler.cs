/*
 * Returns the notes of one record. After the Cari and CariKartGor checks it runs p_CariNotlari
 * with the request ID, maps each CariNotlari row to a CustomerNotesDto and wraps the list in a
 * success Response. It follows the same path as the products handler, through the generic
 * stored-procedure repository. The catch block turns every exception, including the forbidden and
 * no-rows ones, into a failed Response.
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

namespace ZensaRo.Application.Features.Customer.GetCustomerNotes
{
    public class GetCustomerNotesRequestHandler
        : IRequestHandler<GetCustomerNotesRequest, Response<GetCustomerNotesResponse>>
    {
        private readonly IStoredProcedureRepository _storedProcedureRepository;
        private readonly UserPermissionService _permission;

        public GetCustomerNotesRequestHandler(
            IStoredProcedureRepository storedProcedureRepository,
            UserPermissionService permission)
        {
            _storedProcedureRepository = storedProcedureRepository;
            _permission = permission;
        }

        public async Task<Response<GetCustomerNotesResponse>> Handle(
            GetCustomerNotesRequest request, CancellationToken cancellationToken)
        {
            try
            {
                if (!_permission.UserPermissions.Cari) throw new ForbiddenException();
                if (!_permission.UserPermissions.CariKartGor) throw new ForbiddenException();

                var parameters = new Dictionary<string, object?>
                {
                    { "ID", request.ID },
                };

                var result = await _storedProcedureRepository.ExecuteQueryAsync<Models.Customer.Entity.CariNotlari>("p_CariNotlari", parameters);

                // A null wrapper, null Data or zero rows raises NoEmployeesOfTheCustomerException;
                // only its message reaches the caller, through the catch below.
                if (result?.Data == null || !result.Data.Any())
                    throw new NoEmployeesOfTheCustomerException("Göndermiş olduğunuz filtrelere göre kayıt bulunamamaktadır.");

                // Not becomes Note and KayitYapanKullanici becomes CreatedBy; values are copied
                // unchanged.
                var mapped = result.Data.Select(x => new CustomerNotesDto
                {
                    Id = x.Id,
                    Note = x.Not,
                    CreatedAt = x.KayitTarihi,
                    CreatedBy = x.KayitYapanKullanici,
                    CustomerId = x.CariID
                }).ToList();

                var response = new GetCustomerNotesResponse
                {
                    Data = mapped
                };

                return Response<GetCustomerNotesResponse>.SuccessResult(response);
            }
            catch (Exception ex)
            {
                // The fixed prefix is followed by ex.Message, so the not-found text thrown above
                // appears after the prefix.
                return Response<GetCustomerNotesResponse>.Fail($"Beklenmedik bir hata oluştu: {ex.Message}");
            }
        }
    }
}
