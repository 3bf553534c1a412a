/*
 * Lists appointment receipt entries for users who hold the Plasiyer right. It runs the same
 * p_ServisFisDurumulariGetir procedure as the service receipt status handler, but reads the rows
 * as RandevuFis and maps them to AppointmentReceiptDto without the SMS flag. A missing right, an
 * empty result and any other exception all become a failed response with the Turkish
 * unexpected-error prefix.
 */
using ZensaRo.Application.Exceptions;
using ZensaRo.Application.Models;
using ZensaRo.Application.Models.Settings.Entity;
using ZensaRo.Application.Services;
using ZensaRo.Domain.Common;
using ZensaRo.Domain.Entities.Settings;
using ZensaRo.Domain.Interfaces;
using MediatR;
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace ZensaRo.Application.Features.Settings.GetAppointmentReceipt;

public class GetAppointmentReceiptRequestHandler : IRequestHandler<GetAppointmentReceiptRequest, Response<GetAppointmentReceiptResponse>>
{
    private readonly IStoredProcedureRepository _storedProcedureRepository;
    private readonly UserPermissionService _permission;
    public GetAppointmentReceiptRequestHandler(IStoredProcedureRepository storedProcedureRepository, UserPermissionService permission)
    {
        _storedProcedureRepository = storedProcedureRepository;
        _permission = permission;
    }
    public async Task<Response<GetAppointmentReceiptResponse>> Handle(GetAppointmentReceiptRequest request, CancellationToken cancellationToken)
    {
        try
        {
            if (!_permission.UserPermissions.Plasiyer)
            {
                throw new ForbiddenException();
            }


            var result = await _storedProcedureRepository.ExecuteQueryAsync<RandevuFis>("p_ServisFisDurumulariGetir");

            if (result == null || result.Data == null || !result.Data.Any())
            {
                // Caught below, so the returned message is the unexpected-error prefix followed by
                // the no-records text.
                throw new CaseAlreadyExistException("Göndermiş olduğunuz filtrelere göre kayıt bulunamamaktadır.");
            }

            // Only ID, Kod, Isim and Renk are copied, and ToList below runs the deferred
            // projection once.
            var response = result.Data.Select(x => new AppointmentReceiptDto
            {
                Id = x.ID,
                Code = x.Kod,
                Name = x.Isim,
                Color = x.Renk,
            });

            return Response<GetAppointmentReceiptResponse>.SuccessResult(new GetAppointmentReceiptResponse { Data = response.ToList() });
        }
        catch (Exception ex)
        {
            return Response<GetAppointmentReceiptResponse>.Fail(new string[] { "Beklenmedik bir hata oluştu: " + ex.Message });
        }
    }
}
