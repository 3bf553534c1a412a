/*
 * Looks up one branch by bank and branch code. After the general bank flag and the bank-definition
 * view flag pass, it calls p_BankaSubeGetir with BankaID and SubeKodu. It maps the rows to
 * BankBranchDto and returns them as a list. The permission checks, entity and mapping match the
 * all-branches handler; only the procedure and the extra code parameter differ. Any exception
 * becomes a Fail response.
 */
using ZensaRo.Application.Exceptions;
using ZensaRo.Application.Models;
using ZensaRo.Application.Models.Bank.Dtos;
using ZensaRo.Application.Services;
using ZensaRo.Domain.Interfaces;
using MediatR;

namespace ZensaRo.Application.Features.Bank.GetBankBranchWithFilterBranch;

public class GetBankBranchWithFilterBranchRequestHandler : IRequestHandler<GetBankBranchWithFilterBranchRequest, Response<GetBankBranchWithFilterBranchResponse>>
{
    private readonly IStoredProcedureRepository _storedProcedureRepository;
    private readonly UserPermissionService _permission;

    public GetBankBranchWithFilterBranchRequestHandler(IStoredProcedureRepository storedProcedureRepository, UserPermissionService permission)
    {
        _storedProcedureRepository = storedProcedureRepository;
        _permission = permission;
    }

    public async Task<Response<GetBankBranchWithFilterBranchResponse>> Handle(GetBankBranchWithFilterBranchRequest request, CancellationToken cancellationToken)
    {
        try
        {
            // The first false flag throws and the catch turns it into a Fail, so no procedure
            // runs.
            if (!_permission.UserPermissions.Banka)
                throw new ForbiddenException();

            if (!_permission.UserPermissions.BankaTanimlamaGor)
                throw new ForbiddenException();

            // Both keys are the names the procedure receives. For example, BankId 3 and BranchCode
            // 120 are sent as BankaID 3 and SubeKodu 120.
            var parameters = new Dictionary<string, object?>
            {
                { "BankaID", request.BankId },
                { "SubeKodu", request.BranchCode }
            };

            var procedureResult = await _storedProcedureRepository.ExecuteQueryAsync<ZensaRo.Domain.Entities.Bank.BankaSubeler>(
                "p_BankaSubeGetir",
                parameters);

            // The result stays a list even for a single branch. No match gives a success with an
            // empty list, not the not-found failure that the single-transaction handler produces.
            // ToList keeps the mapping inside the try.
            var result = procedureResult.Data.Select(x => new BankBranchDto
            {
                Id = x.ID,
                BankId = x.BankaID,
                BranchCode = x.SubeKodu,
                BranchName = x.SubeAdi,
                Address = x.Adres,
                City = x.Il,
                District = x.Ilce,
                Phone1 = x.Telefon1,
                Phone2 = x.Telefon2,
                Fax = x.Faks,
                AuthorizedPerson1 = x.Yetkili1,
                AuthorizedPerson2 = x.Yetkili2,
                Email = x.EMail,
                Description = x.Aciklama,
                CreatedDate = x.KayitTarihi,
                CreatedByUser = x.KayitYapanKullanici,
                UpdatedDate = x.DuzenlemeTarihi,
                UpdatedByUser = x.DuzenlemeYapanKullanici,
                IsDeleted = x.Silindi,
                DeletedDate = x.SilinenTarih,
                DeletedByUser = x.SilenKullanici
            }).ToList();

            return Response<GetBankBranchWithFilterBranchResponse>.SuccessResult(new GetBankBranchWithFilterBranchResponse
            {
                Data = result
            });
        }
        catch (Exception ex)
        {
            return Response<GetBankBranchWithFilterBranchResponse>.Fail("Beklenmedik bir hata oluştu: " + ex.Message);
        }
    }
}
