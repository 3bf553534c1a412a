/*
 * Looks up the records that match a given ID and code through the stored procedure
 * p_PlasiyerKontrol, for callers holding the Plasiyer permission from UserPermissionService. The
 * request's ID and SalesmanCode become the procedure parameters. Each returned PlasiyerKontrol row
 * is copied field by field into a SalesmanControlDto, and the list is returned wrapped in a
 * success Response. Any exception in the handler is caught and turned into a Fail response whose
 * single message ends with the exception text.
 */
using ZensaRo.Application.Exceptions;
using ZensaRo.Application.Models;
using ZensaRo.Application.Models.Salesman.Entity;
using ZensaRo.Application.Services;
using ZensaRo.Domain.Interfaces;
using MediatR;

namespace ZensaRo.Application.Features.Salesman.SalesmanControl;

public class GetSalesmanControlRequestHandler(IStoredProcedureRepository storedProcedureRepository,
    UserPermissionService permission)
        : IRequestHandler<GetSalesmanControlRequest, Response<GetSalesmanControlResponse>>
{
    private readonly IStoredProcedureRepository _storedProcedureRepository = storedProcedureRepository;
    private readonly UserPermissionService _permission = permission;

    public async Task<Response<GetSalesmanControlResponse>> Handle(GetSalesmanControlRequest request, CancellationToken cancellationToken)
    {
        try
        {

            // The throw sits inside the try, so a caller without permission gets a Fail response
            // rather than an escaping ForbiddenException.
            if (!_permission.UserPermissions.Plasiyer)
            {
                throw new ForbiddenException();
            }

            var Parameters = new Dictionary<string, object>
            {
                { "ID", request.ID},
                { "PlasiyerKod", request.SalesmanCode},
            };

            var result = await _storedProcedureRepository.ExecuteQueryAsync<PlasiyerKontrol>("p_PlasiyerKontrol", Parameters);

            // A null result, a null Data or zero rows all raise the same exception, and so all
            // produce the same Fail response.
            if (result == null || result.Data == null || !result.Data.Any())
            {
                throw new CaseAlreadyExistException("Göndermiş olduğunuz filtrelere göre kayıt bulunamamaktadır.");
            }

            var mapped = result.Data.Select(x => new Application.Models.Salesman.Dtos.SalesmanControlDto
            {
                SalesmanID = x.PlasiyerID,
                BranchID = x.SubeID,
                SalesmanCode = x.PlasiyerKod,
                SalesmanName = x.PlasiyerIsim,
                GroupCodeID = x.GrupKoduID,
                CreatedAt = x.KayitTarihi,
                CreatedBy = x.KayitYapanKullanici,
                CommissionRate = x.KomisyonOrani,
                CommissionType = x.KomisyonSekli,
                Image = x.Resim
            }).ToList();

            return Response<GetSalesmanControlResponse>.SuccessResult(
                new GetSalesmanControlResponse
                {
                    Data = mapped
                });

        }
        catch (Exception ex)
        {
            return Response<GetSalesmanControlResponse>.Fail(
                [$"Beklenmedik bir hata oluştu: {ex.Message}"]);
        }
    }
}
