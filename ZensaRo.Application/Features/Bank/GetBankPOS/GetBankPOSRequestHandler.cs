/*
 * Looks up virtual-POS terminal data. Once the general bank flag and the transaction-view flag
 * both hold, it calls p_BankaPoslariGetir with the request's POSID, maps each row to BankPOSDto
 * and returns the list as a success. The single catch turns any exception along the way into a
 * Fail response.
 */
using ZensaRo.Application.Exceptions;
using ZensaRo.Application.Models;
using ZensaRo.Application.Models.Bank.Dtos;
using ZensaRo.Application.Services;
using ZensaRo.Domain.Interfaces;
using MediatR;

namespace ZensaRo.Application.Features.Bank.GetBankPOS;

public class GetBankPOSRequestHandler : IRequestHandler<GetBankPOSRequest, Response<GetBankPOSResponse>>
{
    private readonly IStoredProcedureRepository _storedProcedureRepository;
    private readonly UserPermissionService _permission;

    public GetBankPOSRequestHandler(IStoredProcedureRepository storedProcedureRepository, UserPermissionService permission)
    {
        _storedProcedureRepository = storedProcedureRepository;
        _permission = permission;
    }

    public async Task<Response<GetBankPOSResponse>> Handle(GetBankPOSRequest request, CancellationToken cancellationToken)
    {
        try
        {
            // Checks BankaHareketiGor here, not the bank-definition flags that the branch and
            // credit-card handlers check. A user needs both flags, and the first false one throws
            // before any database call.
            if (!_permission.UserPermissions.Banka)
                throw new ForbiddenException();
            if (!_permission.UserPermissions.BankaHareketiGor)
                throw new ForbiddenException();

            // POSID is sent under the key ID, which is the name the procedure receives.
            var parameters = new Dictionary<string, object?>
            {
                { "ID", request.POSID }
            };

            var procedureResult = await _storedProcedureRepository.ExecuteQueryAsync<Models.Bank.Entity.BankaPOS>(
                "p_BankaPoslariGetir",
                parameters);

            // Zero rows give a success with an empty list, while a null result throws inside the
            // try and comes back as a Fail. x.Kullan maps to IsActive, and Start, End and
            // AdditionalNumber come from Baslangic, Bitis and EkNumara. ToList keeps the mapping
            // inside the try.
            var result = procedureResult.Data.Select(x => new BankPOSDto
            {
                Id = x.ID,
                AccountId = x.HesapID,
                AccountCode = x.HesapKodu,
                AccountName = x.HesapAdi,
                IsActive = x.Kullan,
                PosCode = x.PosKod,
                PosDescription = x.PosTanimi,
                InstallmentCount = x.TaksitSayisi,
                CurrencyType = x.DovizTipi,
                CreatedAt = x.KayitTarihi,
                CreatedBy = x.KayitYapanKullanici,
                UpdatedAt = x.DuzenlemeTarihi,
                UpdatedBy = x.DuzenlemeYapanKullanici,
                IsDeleted = x.Silindi,
                DeletedAt = x.SilinenTarih,
                DeletedBy = x.SilenKullanici,
                BankName = x.BankaAdi,
                BranchName = x.SubeAdi,
                Limit = x.Limit,
                Start = x.Baslangic,
                End = x.Bitis,
                AdditionalNumber = x.EkNumara
            }).ToList();

            return Response<GetBankPOSResponse>.SuccessResult(new GetBankPOSResponse
            {
                Data = result
            });
        }
        catch (Exception ex)
        {
            return Response<GetBankPOSResponse>.Fail("Beklenmedik bir hata oluştu: " + ex.Message);
        }
    }
}
