/*
 * Returns every row of the stored procedure p_Plasiyerler, called without parameters, as
 * SalesmanDto items once the caller's Plasiyer permission is checked. Each Plasiyer entity field
 * is copied one to one into the DTO, and the list is returned in a success Response. The
 * permission exception, like any other exception, is caught and returned as a Fail response
 * carrying the exception text.
 */
using ZensaRo.Application.Exceptions;
using ZensaRo.Application.Models;
using ZensaRo.Application.Models.Salesman.Dtos;
using ZensaRo.Application.Services;
using ZensaRo.Domain.Interfaces;
using MediatR;

namespace ZensaRo.Application.Features.Salesman.GetSalesman;

public class GetSalesmanRequestHandler(IStoredProcedureRepository storedProcedureRepository,
    UserPermissionService permission)
        : IRequestHandler<GetSalesmanRequest, Response<GetSalesmanResponse>>
{
    private readonly IStoredProcedureRepository _storedProcedureRepository = storedProcedureRepository;
    private readonly UserPermissionService _permission = permission;

    public async Task<Response<GetSalesmanResponse>> Handle(GetSalesmanRequest request, CancellationToken cancellationToken)
    {
        try
        {

            if (!_permission.UserPermissions.Plasiyer)
            {
                throw new ForbiddenException();
            }

            // No parameters are passed, so the result is not filtered. Zero rows give a success
            // response with an empty list.
            var salesmans = await _storedProcedureRepository.ExecuteQueryAsync<Models.Salesman.Entity.Plasiyer>("p_Plasiyerler", null);

            // This is the same mapping as the control lookup, plus GroupCode taken from GrupKod.
            var mapped = salesmans.Data.Select(x => new SalesmanDto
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
                Image = x.Resim,
                GroupCode = x.GrupKod
                
            }).ToList();

            return Response<GetSalesmanResponse>.SuccessResult(
                new GetSalesmanResponse
                {
                    Data = mapped
                });

        }
        catch (Exception ex)
        {
            return Response<GetSalesmanResponse>.Fail(
                [$"Beklenmedik bir hata oluştu: {ex.Message}"]);
        }
    }
}
