/*
 * Loads the records for one customer code through the stored procedure p_CariGetir and returns
 * them as CustomerV2Dto items inside a Response. Handle first checks two permission flags on the
 * injected UserPermissionService. It then runs the query, rejects an empty result and maps each
 * row field by field. Any exception raised inside Handle, including the permission and not-found
 * exceptions it throws itself, ends in the single catch, so the caller receives a Fail response
 * rather than an exception.
 */
using ZensaRo.Application.Exceptions;
using ZensaRo.Domain.Interfaces;
using MediatR;
using ZensaRo.Application.Models;
using ZensaRo.Application.Services;
using Microsoft.Data.SqlClient;
using System.Data;

namespace ZensaRo.Application.Features.Customer.GetCustomer
{
    /// <summary>
    /// MediatR handler for GetCustomerRequest; both dependencies arrive through the constructor and
    /// are kept in readonly fields.
    /// </summary>
    public class GetCustomerRequestHandler : IRequestHandler<GetCustomerRequest, Response<GetCustomerResponse>>
    {
        private readonly IStoredProcedureRepository _storedProcedureRepository;
        /// <summary>
        /// Supplies the current user's permission flags; Handle reads Cari and CariKartGor from it.
        /// </summary>
        private readonly UserPermissionService _permission;

        public GetCustomerRequestHandler(IStoredProcedureRepository storedProcedureRepository, UserPermissionService permission)
        {
            _storedProcedureRepository = storedProcedureRepository;
            _permission = permission;
        }

        /// <summary>
        /// Returns SuccessResult with every mapped row, or Fail with the exception message when a
        /// permission is missing, nothing is found or any call throws.
        /// </summary>
        public async Task<Response<GetCustomerResponse>> Handle(GetCustomerRequest request, CancellationToken cancellationToken)
        {
            try
            {
                // The general Cari flag and the card-view flag CariKartGor must both be true; a
                // false flag throws ForbiddenException, which the catch below turns into a Fail
                // response carrying its message.
                if (!_permission.UserPermissions.Cari)
                    throw new ForbiddenException();
                if (!_permission.UserPermissions.CariKartGor)
                    throw new ForbiddenException();

                // CariKodu is the parameter name handed to p_CariGetir, and the customer code is
                // passed as its value unchanged.
                var parameters = new Dictionary<string, object>
                {
                    {
                        "CariKodu",
                        request.CustomerCode
                    }
                };

                var dbResult = await _storedProcedureRepository
                    .ExecuteQueryAsync<Models.Customer.Entity.CarilerV2>(
                        "p_CariGetir", parameters);

                // A null result, null Data or zero rows all count as not found; the thrown
                // NoCustomerFoundException is caught below like any other error, so the caller
                // sees a Fail response made of the prefix and this text.
                if (dbResult == null || dbResult.Data == null || !dbResult.Data.Any())
                    throw new NoCustomerFoundException("Göndermiş olduğunuz filtrelere göre kayıt bulunamamaktadır.");

                // Each returned row becomes one DTO, so a code that matches several rows yields
                // several items. The map copies the row's fields one-to-one under English names.
                // The one exception is Password, which is set to its type's default instead of a
                // value from the row, so the query never supplies it to the response.
                var dataList = dbResult.Data.Select(x => new Models.Customer.Dtos.CustomerV2Dto
                {
                    CustomerId = x.CariID,
                    BranchesId = x.SubelerID,
                    Status = x.Durum,
                    RegistrationDate = x.KayitTarihi,
                    CustomerCode = x.CariKod,
                    CustomerName = x.CariIsim,
                    Address = x.Adres,
                    District = x.Ilce,
                    City = x.Il,
                    Country = x.Ulke,
                    Region = x.Bolge,
                    TaxOffice = x.VergiDairesi,
                    TaxNumber = x.VergiNumarasi,
                    NationalId = x.TCKimlikNo,
                    PostalCode = x.PostaKodu,
                    IsBuyer = x.Alici,
                    IsSeller = x.Satici,
                    IsStaff = x.Personel,
                    Phone1 = x.Telefon1,
                    Phone2 = x.Telefon2,
                    Email = x.EMail,
                    Fax = x.Faks,
                    MobilePhone = x.CepTelefonu,
                    Website = x.WebSite,
                    GroupCode1Id = x.GrupKodu1ID,
                    GroupCode2Id = x.GrupKodu2ID,
                    GroupCode3Id = x.GrupKodu3ID,
                    GroupCode4Id = x.GrupKodu4ID,
                    GroupCode5Id = x.GrupKodu5ID,
                    GroupCode6Id = x.GrupKodu6ID,
                    AccountType = x.HesapTuru,
                    IsLocked = x.Kilitli,
                    LockDescription = x.KilitAciklamasi,
                    HasCurrency = x.Dovizli,
                    CurrencyId = x.DovizID,
                    Discount1 = x.Iskonto1,
                    MaturityDay = x.VadeGunu,
                    ListPrice = x.ListeFiyat,
                    Note1 = x.Aciklama1,
                    Note2 = x.Aciklama2,
                    Note3 = x.Aciklama3,
                    Note4 = x.Aciklama4,
                    Note5 = x.Aciklama5,
                    Note6 = x.Aciklama6,
                    WarnOnCreditExceeded = x.KrediAsimindaUyar,
                    StopOnCreditExceeded = x.KrediAsimindaDurdur,
                    CheckPromissoryRisk = x.CekSenetRiski,
                    RiskLimit = x.RiskLimiti,
                    WalletType = x.CuzdanTipi,
                    WalletSeries = x.CuzdanSeri,
                    SerialNumber = x.SeriNo,
                    NationalIdNumber = x.NufusTCKimlikNo,
                    FatherName = x.BabaAdi,
                    MotherName = x.AnaAdi,
                    BirthPlace = x.DogumYeri,
                    BirthDate = x.DogumTarihi,
                    MaritalStatus = x.MedeniHali,
                    Nationality = x.Uyrugu,
                    Gender = x.Cinsiyeti,
                    PopulationDistrict = x.NufusIlce,
                    PopulationCity = x.NufusIl,
                    NeighborhoodVillage = x.MahalleKoy,
                    VolumeNumber = x.CiltNo,
                    FamilyOrderNumber = x.AileSiraNo,
                    PopulationOffice = x.NufusDairesi,
                    IssuanceReason = x.VerilisNedeni,
                    RegistrationDateDb = x.KayitYapanTarihDB,
                    RegisteredByUser = x.KayitYapanKullanici,
                    UpdateDate = x.DuzenlemeTarihi,
                    UpdatedByUser = x.DuzenlemeYapanKullanici,
                    IsDeleted = x.Silindi,
                    DeletedByUser = x.SilenKullanici,
                    DeletionDate = x.SilinenTarih,
                    ParentCustomerId = x.AnaCariID,
                    DistributionCustomerId = x.DagitimCariID,
                    DeliveryCustomerId = x.TeslimCariID,
                    IsServiceStaff = x.ServisPersoneli,
                    Username = x.KullaniciAdi,
                    Password = default,
                    RiskDescription = x.RiskAciklama,
                    CustomerFirstName = x.CariAdi,
                    CustomerLastName = x.CariSoyadi,
                    IsLawyer = x.Avukat,
                    DefaultInvoiceType = x.VarsayilanFaturaTuru,
                    CountryCode = x.UlkeKodu,
                    InvoiceType = x.FaturaTipi,
                    DispatchType = x.GonderimTipi,
                    Mailbox = x.MailKutusu,
                    CompanyType = x.FirmaTuru,
                    EInvoiceMailbox = x.EIrsaliyeMailKutusu,
                    IsEInvoiceUser = x.EIrsaliyeKullanicisi,
                    WarningMessage = x.UyariMesaji,
                    CurrencyUnit = x.DovizBirimi
                }).ToList();

                // The list is wrapped unchanged; here it holds at least one item, because empty
                // results were rejected above.
                return Response<GetCustomerResponse>.SuccessResult(new GetCustomerResponse
                {
                    Data = dataList
                });
            }
            catch (Exception ex)
            {
                // Every failure collapses to one Fail message built from a fixed prefix and
                // ex.Message, so the specific exception type is not passed to the caller.
                return Response<GetCustomerResponse>.Fail($"Beklenmedik bir hata oluştu: {ex.Message}");
            }
        }
    }
}
