/*
 * Lists service receipt statuses for users who hold the Plasiyer right. It runs
 * p_ServisFisDurumulariGetir, maps each ServisFis row to a ServiceReceiptDto and returns them as a
 * list. A missing right, a null or empty result and any other exception all land in the catch. In
 * each of those cases the caller gets a failed response with the Turkish unexpected-error prefix.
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

namespace ZensaRo.Application.Features.Settings.GetReceiptStatuses;

public class GetReceiptStatusesRequestHandler : IRequestHandler<GetReceiptStatusesRequest, Response<GetReceiptStatusesResponse>>
{
    private readonly IStoredProcedureRepository _storedProcedureRepository;
    private readonly UserPermissionService _permission;
    public GetReceiptStatusesRequestHandler(IStoredProcedureRepository storedProcedureRepository, UserPermissionService permission) {
        _storedProcedureRepository = storedProcedureRepository;
        _permission = permission;
    }
    public async Task<Response<GetReceiptStatusesResponse>> Handle(GetReceiptStatusesRequest request, CancellationToken cancellationToken)
    {
        try
        {
            if (!_permission.UserPermissions.Plasiyer)
            {
                throw new ForbiddenException();
            }


            var result = await _storedProcedureRepository.ExecuteQueryAsync<ServisFis>("p_ServisFisDurumulariGetir");

            // The exception thrown here is caught below, so the returned message is the
            // unexpected-error prefix followed by the no-records text.
            if (result == null || result.Data == null || !result.Data.Any())
            {
                throw new CaseAlreadyExistException("Göndermiş olduğunuz filtrelere göre kayıt bulunamamaktadır.");
            }

            // Select is deferred, and ToList below runs the mapping once, copying ID, Kod, Isim,
            // SmsGonder and Renk.
            var response = result.Data.Select(x => new ServiceReceiptDto
            {
                Id = x.ID,
                Code = x.Kod,
                Name = x.Isim,
                SendSms = x.SmsGonder,
                Color = x.Renk,
            });

            return Response<GetReceiptStatusesResponse>.SuccessResult(new GetReceiptStatusesResponse { Data = response.ToList() });
        }
        catch (Exception ex)
        {
            return Response<GetReceiptStatusesResponse>.Fail(new string[] { "Beklenmedik bir hata oluştu: " + ex.Message });
        }
    }
}
