/*
 * Looks up bank account information by account code. Handle requires the Banka and
 * BankaTanimlamaGor permission flags, sends AccountCode as the HesapKodu parameter of the
 * p_BankaHesapBilgisi_Kod stored procedure, and maps each returned BankaHesapBilgisi row to a
 * BankAccountInformationDto with the same field mapping as the ID lookup. The list is returned
 * inside a success Response of GetBankAccountsInformationWithCodeResponse. Exceptions raised
 * within the try are caught and returned as a Fail Response with one message, so callers see
 * failures as a result rather than as a thrown exception.
 */
using ZensaRo.Application.Exceptions;
using ZensaRo.Application.Models;
using ZensaRo.Application.Models.Bank.Dtos;
using ZensaRo.Application.Models.Bank.Entity;
using ZensaRo.Application.Services;
using ZensaRo.Domain.Common;
using ZensaRo.Domain.Interfaces;
using MediatR;

namespace ZensaRo.Application.Features.Bank.GetBankAccountInformationWithCode
{
    public class GetBankAccountsInformationWithCodeRequestHandler : IRequestHandler<GetBankAccountsInformationWithCodeRequest, ZensaRo.Application.Models.Response<GetBankAccountsInformationWithCodeResponse>>
    {
        private readonly IStoredProcedureRepository _storedProcedureRepository;
        private readonly UserPermissionService _permission;
        public GetBankAccountsInformationWithCodeRequestHandler(IStoredProcedureRepository storedProcedureRepository, UserPermissionService permission)
        {
            _storedProcedureRepository = storedProcedureRepository;
            _permission = permission;
        }

        public async Task<ZensaRo.Application.Models.Response<GetBankAccountsInformationWithCodeResponse>> Handle(GetBankAccountsInformationWithCodeRequest request, CancellationToken cancellationToken)
        {
            try
            {

                // Either missing flag throws before the repository is touched, so no query runs
                // for a caller who lacks these flags.
                if (!_permission.UserPermissions.Banka)
                {
                    throw new ForbiddenException();
                }

                if (!_permission.UserPermissions.BankaTanimlamaGor)
                {
                    throw new ForbiddenException();
                }

                // HesapKodu must match the procedure's parameter name. The code string is passed
                // exactly as received, with no trimming or case change.
                var parameters = new Dictionary<string, object>
                {
                    { "HesapKodu", request.AccountCode }

                };

                // The procedure alone decides which accounts match the code; Handle adds no
                // filtering.
                StoredProcedureResult<BankaHesapBilgisi> resultData = await _storedProcedureRepository.ExecuteQueryAsync<BankaHesapBilgisi>("p_BankaHesapBilgisi_Kod", parameters);

                // One DTO is built per row, in the procedure's order, and no rows gives an empty
                // list inside a success result. The mapping mirrors the ID lookup, so a field
                // added to BankAccountInformationDto has to be mapped in both handlers.
                List<BankAccountInformationDto> bankAccountInformationDto = resultData.Data.Select(x => new BankAccountInformationDto
                {
                    Id = x.ID,
                    BankId = x.BankaID,
                    BranchId = x.SubeID,
                    BranchName = x.SubeAdi,
                    BankName = x.BankaAdi,
                    Type = x.Tip,
                    AccountCode = x.HesapKodu,
                    AccountNumber = x.HesapNo,
                    Iban = x.IBAN,
                    AccountName = x.HesapAdi,
                    AccountType = x.HesapTipi,
                    CurrencyType = x.DovizTipi,
                    OpeningDate = x.AcilisTarihi,
                    IsLocked = x.Kilitli,
                    LockDescription = x.KilitAciklama,
                    CreatedDate = x.KayitTarihi,
                    CreatedBy = x.KayitYapanKullanici,
                    UpdatedDate = x.DuzenlemeTarihi,
                    UpdatedBy = x.DuzenlemeYapanKullanici,
                    IsDeleted = x.Silindi,
                    DeletedDate = x.SilinenTarih,
                    DeletedBy = x.SilenKullanici,
                    ParentId = x.UstID,
                    InstallmentCount = x.TaksitSayisi,
                    IsInUse = x.Kullan,
                    Limit = x.Limit,
                    CutoffDay = x.KesimGunu,
                    PaymentDay = x.OdemeGunu,
                    Note1 = x.Aciklama1,
                    Note2 = x.Aciklama2,
                    IsActive = x.Aktif,
                    ExpiryDate = x.SonKullanma,
                    StartMonth = x.Baslangic,
                    EndMonth = x.Bitis,
                    AdditionalNumber = x.EkNumara
                }).ToList();
                var result = ZensaRo.Application.Models.Response<GetBankAccountsInformationWithCodeResponse>.SuccessResult
                    (new GetBankAccountsInformationWithCodeResponse
                    {
                        Data = bankAccountInformationDto

                    });

                return result;
            }
            catch (Exception ex)
            {
                // The single error entry is a fixed Turkish prefix followed by ex.Message; nothing
                // else about the exception is returned.
                ZensaRo.Application.Models.Response<GetBankAccountsInformationWithCodeResponse> result = ZensaRo.Application.Models.Response<GetBankAccountsInformationWithCodeResponse>.Fail
                    ([
                    $"Beklenmedik bir hata oluştu: {ex.Message}"
                    ]);
                return result;
            }

        }
    }
}
