/*
 * Fetches bank credit-card records. Once the general bank flag and the bank-definition view flag
 * pass, it calls p_BankaKrediKartlariGetir with the card ID. It maps each row to BankCreditCardDto
 * and returns the list as a success. Every exception, including a denied flag, is caught and
 * returned as a Fail response.
 */
using ZensaRo.Application.Exceptions;
using ZensaRo.Application.Models;
using ZensaRo.Application.Models.Bank.Dtos;
using ZensaRo.Application.Services;
using ZensaRo.Domain.Interfaces;
using MediatR;

namespace ZensaRo.Application.Features.Bank.GetBankCreditCard;

public class GetBankCreditCardRequestHandler : IRequestHandler<GetBankCreditCardRequest, Response<GetBankCreditCardResponse>>
{
    private readonly IStoredProcedureRepository _storedProcedureRepository;
    private readonly UserPermissionService _permission;

    public GetBankCreditCardRequestHandler(IStoredProcedureRepository storedProcedureRepository, UserPermissionService permission)
    {
        _storedProcedureRepository = storedProcedureRepository;
        _permission = permission;
    }

    public async Task<Response<GetBankCreditCardResponse>> Handle(GetBankCreditCardRequest request, CancellationToken cancellationToken)
    {
        try
        {
            // The first false flag throws, so no procedure runs for a user who lacks either flag.
            if (!_permission.UserPermissions.Banka)
                throw new ForbiddenException();

            if (!_permission.UserPermissions.BankaTanimlamaGor)
                throw new ForbiddenException();

            // CreditCardId is sent under the key ID, and the trailing comma in the initializer
            // adds no entry.
            var parameters = new Dictionary<string, object?>
            {
                { "ID", request.CreditCardId },
            };

            var procedureResult = await _storedProcedureRepository.ExecuteQueryAsync<Models.Bank.Entity.BankaKrediKarti>(
                "p_BankaKrediKartlariGetir",
                parameters);

            // Zero rows give a success with an empty list, and a null result throws inside the try
            // and becomes a Fail. Two status columns come back and stay separate: x.Kullan as
            // IsActive and x.Aktif as Enabled. CardNumber is copied exactly as the procedure
            // returns it.
            var result = procedureResult.Data.Select(x => new BankCreditCardDto
            {
                Id = x.ID,
                AccountId = x.HesapID,
                AccountCode = x.HesapKodu,
                AccountName = x.HesapAdi,
                IsActive = x.Kullan,
                Description = x.Tanimi,
                CardNumber = x.KartNo,
                Enabled = x.Aktif,
                CardLimit = x.KartLimiti,
                ExpiryDate = x.SonKullanmaTarihi,
                CutOffDay = x.KesimGunu,
                PaymentDay = x.OdemeGunu,
                CurrencyType = x.DovizTipi,
                Description1 = x.Aciklama1,
                Description2 = x.Aciklama2,
                CreatedDate = x.KayitTarihi,
                CreatedByUser = x.KayitYapanKullanici,
                BankName = x.BankaAdi,
                BranchName = x.SubeAdi
            }).ToList();

            return Response<GetBankCreditCardResponse>.SuccessResult(new GetBankCreditCardResponse
            {
                Data = result
            });
        }
        catch (Exception ex)
        {
            return Response<GetBankCreditCardResponse>.Fail("Beklenmedik bir hata oluştu: " + ex.Message);
        }
    }
}
