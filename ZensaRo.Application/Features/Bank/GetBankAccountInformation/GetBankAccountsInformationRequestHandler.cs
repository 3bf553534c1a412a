/*
 * Looks up bank account information by ID for a MediatR query. Handle checks two flags on the
 * injected UserPermissionService, then runs the p_BankaHesapBilgisi stored procedure through
 * IStoredProcedureRepository with the request's ID. It projects every returned BankaHesapBilgisi
 * row into a BankAccountInformationDto. The projected list becomes the Data of a
 * GetBankAccountsInformationResponse, wrapped in a success Response. Any exception thrown inside
 * the try is turned into a Fail Response holding a single message, so Handle reports errors
 * through its return value instead of throwing.
 */
using ZensaRo.Application.Exceptions;
using ZensaRo.Application.Models;
using ZensaRo.Application.Models.Bank.Dtos;
using ZensaRo.Application.Models.Bank.Entity;
using ZensaRo.Application.Services;
using ZensaRo.Domain.Common;
using ZensaRo.Domain.Interfaces;
using MediatR;

namespace ZensaRo.Application.Features.Bank.GetBankAccountInformation
{
    public class GetBankAccountsInformationRequestHandler : IRequestHandler<GetBankAccountsInformationRequest, ZensaRo.Application.Models.Response<GetBankAccountsInformationResponse>>
    {
        private readonly IStoredProcedureRepository _storedProcedureRepository;
        private readonly UserPermissionService _permission;
        public GetBankAccountsInformationRequestHandler(IStoredProcedureRepository storedProcedureRepository, UserPermissionService permission)
        {
            _storedProcedureRepository = storedProcedureRepository;
            _permission = permission;
        }

        public async Task<ZensaRo.Application.Models.Response<GetBankAccountsInformationResponse>> Handle(GetBankAccountsInformationRequest request, CancellationToken cancellationToken)
        {
            try
            {

                // Both flags must be true. Failing either one throws before any database call is
                // made, so a caller without them never reaches the stored procedure.
                if (!_permission.UserPermissions.Banka)
                {
                    throw new ForbiddenException();
                }

                if (!_permission.UserPermissions.BankaTanimlamaGor)
                {
                    throw new ForbiddenException();
                }

                // The dictionary key must match the procedure's parameter name. The ID is passed
                // as received, with no range check in this handler.
                var parameters = new Dictionary<string, object>
                {
                    { "ID", request.ID }                                                 
                         
                };
                
                // The procedure decides which rows match the ID; Handle applies no filtering of
                // its own.
                StoredProcedureResult<BankaHesapBilgisi> resultData = await _storedProcedureRepository.ExecuteQueryAsync<BankaHesapBilgisi>("p_BankaHesapBilgisi", parameters);

                // Each row maps field by field to one DTO, in the order the procedure returned
                // them, so zero rows yield an empty Data list and a success result rather than a
                // failure. ToList forces the projection here, inside the try, so a mapping
                // exception is caught below.
                List<BankAccountInformationDto> bankAccountInformationDto= resultData.Data.Select(x => new BankAccountInformationDto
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
                var result = ZensaRo.Application.Models.Response<GetBankAccountsInformationResponse>.SuccessResult
                    (new GetBankAccountsInformationResponse
                    {
                        Data = bankAccountInformationDto

                    });

                return result;
            }
            catch (Exception ex)
            {
                // The message is a fixed Turkish prefix followed by ex.Message. The exception type
                // and stack trace do not reach the caller.
                ZensaRo.Application.Models.Response<GetBankAccountsInformationResponse> result = ZensaRo.Application.Models.Response<GetBankAccountsInformationResponse>.Fail
                    ([
                    $"Beklenmedik bir hata oluştu: {ex.Message}"
                    ]);
                return result;
            }

        }
    }
}
