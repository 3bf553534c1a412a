/*
 * Lists the branches of one bank. After the general bank flag and the bank-definition view flag
 * pass, it calls p_BankaSubeleriGetir with BankaID from the request. It maps each row to
 * BankBranchDto and returns the list as a success. The filtered variant uses the same entity and
 * mapping but a different procedure and an extra branch-code parameter. Any exception becomes a
 * Fail response.
 */
using ZensaRo.Application.Exceptions;
using ZensaRo.Application.Models;
using ZensaRo.Application.Models.Bank.Dtos;
using ZensaRo.Application.Services;
using ZensaRo.Domain.Interfaces;
using MediatR;

namespace ZensaRo.Application.Features.Bank.GetBankBranch;

public class GetBankBranchRequestHandler : IRequestHandler<GetBankBranchRequest, Response<GetBankBranchResponse>>
{
    private readonly IStoredProcedureRepository _storedProcedureRepository;
    private readonly UserPermissionService _permission;

    public GetBankBranchRequestHandler(IStoredProcedureRepository storedProcedureRepository, UserPermissionService permission)
    {
        _storedProcedureRepository = storedProcedureRepository;
        _permission = permission;
    }

    public async Task<Response<GetBankBranchResponse>> Handle(GetBankBranchRequest request, CancellationToken cancellationToken)
    {
        try
        {
            // Both flags must be true, and the first false one throws before the database is
            // reached.
            if (!_permission.UserPermissions.Banka)
                throw new ForbiddenException();

            if (!_permission.UserPermissions.BankaTanimlamaGor)
                throw new ForbiddenException();

            // BankId is sent as BankaID, which is the name the procedure receives.
            var parameters = new Dictionary<string, object?>
            {
                { "BankaID", request.BankId }
            };

            var procedureResult = await _storedProcedureRepository.ExecuteQueryAsync<ZensaRo.Domain.Entities.Bank.BankaSubeler>(
                "p_BankaSubeleriGetir",
                parameters);

            // The filtered-branch handler repeats this exact field mapping, so any change to
            // BankBranchDto must be made in both places. Zero rows give a success with an empty
            // list. A null result becomes a Fail through the catch, because ToList runs inside the
            // try.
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

            return Response<GetBankBranchResponse>.SuccessResult(new GetBankBranchResponse
            {
                Data = result
            });
        }
        catch (Exception ex)
        {
            return Response<GetBankBranchResponse>.Fail("Beklenmedik bir hata oluştu: " + ex.Message);
        }
    }
}
