/*
 * Returns every bank. After three permission flags pass, it calls p_BankalariGetir with no
 * parameters, maps each row to BanksDto and wraps the list in a success response. Any exception,
 * including a denied permission, is caught and returned as a Fail response.
 */
using ZensaRo.Application.Exceptions;
using ZensaRo.Application.Models;
using ZensaRo.Application.Models.Bank.Dtos;
using ZensaRo.Application.Services;
using ZensaRo.Domain.Interfaces;
using MediatR;

namespace ZensaRo.Application.Features.Bank.GetBanks;

public class GetBanksRequestHandler : IRequestHandler<GetBanksRequest, Response<GetBanksResponse>>
{
    private readonly IStoredProcedureRepository _storedProcedureRepository;
    private readonly UserPermissionService _permission;

    public GetBanksRequestHandler(IStoredProcedureRepository storedProcedureRepository, UserPermissionService permission)
    {
        _storedProcedureRepository = storedProcedureRepository;
        _permission = permission;
    }

    public async Task<Response<GetBanksResponse>> Handle(GetBanksRequest request, CancellationToken cancellationToken)
    {
        try
        {
            // All three flags must be true, and the first false one throws before the database is
            // reached.
            if (!_permission.UserPermissions.Banka)
                throw new ForbiddenException();

            if (!_permission.UserPermissions.BankaTanimlama)
                throw new ForbiddenException();

            if (!_permission.UserPermissions.BankaTanimlamaGor)
                throw new ForbiddenException();

            // Null is passed because this procedure call takes no parameters.
            var procedureResult = await _storedProcedureRepository.ExecuteQueryAsync<ZensaRo.Domain.Entities.Bank.Bankalar>(
                "p_BankalariGetir",
                null);

            // Zero rows give a success with an empty list. A null result or null Data throws
            // inside the try and becomes a Fail. x.SubeID is carried over as BranchID. ToList
            // keeps the mapping inside the try, so errors there are caught too.
            var result = procedureResult.Data.Select(x => new BanksDto
            {
                ID = x.ID,
                BranchID = x.SubeID,
                BankName = x.BankaAdi,
                Website = x.WebSitesi,
                CreatedAt = x.KayitTarihi,
                CreatedBy = x.KayitYapanKullanici,
                UpdatedAt = x.DuzenlemeTarihi,
                UpdatedBy = x.DuzenlemeYapanKullanici,
                IsDeleted = x.Silindi,
                DeletedAt = x.SilinenTarih,
                DeletedBy = x.SilenKullanici
            }).ToList();

            return Response<GetBanksResponse>.SuccessResult(new GetBanksResponse
            {
                Data = result
            });
        }
        catch (Exception ex)
        {
            return Response<GetBanksResponse>.Fail("Beklenmedik bir hata oluştu: " + ex.Message);
        }
    }
}
