/*
 * Returns general information for one customer. The handler checks two permission flags, runs the
 * p_CariGenelBilgileriGetir stored procedure with the requested ID, and maps each returned row
 * into a CustomerGeneralInformationDto. The whole handler body sits inside one try/catch, so every
 * outcome comes back as a Response object rather than an exception, including a permission denial.
 * The result is a list, so one ID yields as many DTOs as the procedure returns rows. The validator
 * declares no rules, so the required ID is the only constraint on input.
 */
using ZensaRo.Application.Exceptions;
using ZensaRo.Application.Models;
using ZensaRo.Application.Models.Customer.Dtos;
using ZensaRo.Application.Models.Customer.Entity;
using ZensaRo.Application.Services;
using ZensaRo.Domain.Interfaces;
using FluentValidation;
using MediatR;
using Newtonsoft.Json;
using Swashbuckle.AspNetCore.Annotations;
using System.ComponentModel.DataAnnotations;

namespace ZensaRo.Application.Features.Customer.GetCustomerGeneralInformation
{
    /// <summary>
    /// Carries the customer ID. The required modifier makes code that builds this request set ID,
    /// and [Required] plus the schema attribute mark it as mandatory in the API description.
    /// </summary>
    public class GetCustomerGeneralInformationRequest : IRequest<Response<GetCustomerGeneralInformationResponse>>
    {

        [Required]
        [SwaggerSchema(Description = "ID (zorunlu)", Nullable = false)]
        public required int ID { get; set; }

    }
    public class GetCustomerGeneralInformationRequestHandler : IRequestHandler<GetCustomerGeneralInformationRequest, Response<GetCustomerGeneralInformationResponse>>
    {
        /// <summary>
        /// Runs a named stored procedure with a parameter dictionary and returns a result whose
        /// Data holds the typed rows.
        /// </summary>
        private readonly IStoredProcedureRepository _storedProcedureRepository;
        /// <summary>
        /// Supplies the current user's permission flags, which are read at the start of Handle.
        /// </summary>
        private readonly UserPermissionService _permission;

        public GetCustomerGeneralInformationRequestHandler(IStoredProcedureRepository storedProcedureRepository, UserPermissionService permission)
        {
            _storedProcedureRepository = storedProcedureRepository;
            _permission = permission;
        }

        /// <summary>
        /// Runs in a fixed order: permission checks, the stored procedure call, row mapping, and
        /// wrapping the list in a success response; every failure is returned as a Fail response.
        /// </summary>
        public async Task<Response<GetCustomerGeneralInformationResponse>> Handle(GetCustomerGeneralInformationRequest request, CancellationToken cancellationToken)
        {
            try
            {

                // Cari and CariKartGor must both be true. A ForbiddenException thrown here is
                // caught by the catch below and returned as a failed response whose text includes
                // the exception message, not as a separate forbidden result.
                if (!_permission.UserPermissions.Cari)
                {
                    throw new ForbiddenException();
                }

                // Checked only after Cari passes, so a user who lacks both flags fails on the
                // first check.
                if (!_permission.UserPermissions.CariKartGor)
                {
                    throw new ForbiddenException();

                }

         
                
                // Passes request.ID under the key Id as the procedure's only parameter; the rows
                // come back typed as CariGenelBilgileri.
                var storedProc_Result = await _storedProcedureRepository.ExecuteQueryAsync<CariGenelBilgileri>(
                 "p_CariGenelBilgileriGetir",
                    new Dictionary<string, object> { { "Id", request.ID } }
                );


                // A null result, null Data and an empty row set all produce the same not-found
                // failure, so a caller cannot tell these three cases apart.
                if (storedProc_Result == null || storedProc_Result.Data == null || !storedProc_Result.Data.Any())
                {
                    return Response<GetCustomerGeneralInformationResponse>.Fail("Cari bilgisi bulunamadı.");
                }

                // Copies each row field by field into the DTO. Username is copied, but Password is
                // always set to its default, so the response never carries a password from the
                // row. A DTO property with no line here stays at its default value.
                var data = storedProc_Result.Data
                            .Select(x => new CustomerGeneralInformationDto
                            {

                                CompanyType = x.FirmaTuru,
                                CustomerId = x.CariID,
                                ParentCustomerId = x.AnaCariID,
                                DistributionCustomerId = x.DagitimCariID,
                                ParentCustomerCode = x.AnaCariKod,
                                DistributionCustomerCode = x.DagitimCariKod,
                                IsActive = x.Durum,
                                RegisterDate = x.KayitTarihi,
                                CustomerCode = x.CariKod,
                                CustomerName = x.CariIsim,
                                Address = x.Adres,
                                District = x.Ilce,
                                City = x.Il,
                                Country = x.Ulke,
                                Region = x.Bolge,
                                TaxOffice = x.VergiDairesi,
                                TaxNumber = x.VergiNumarasi,
                                IdentityNumber = x.TCKimlikNo,
                                PostalCode = x.PostaKodu,
                                IsBuyer = x.Alici,
                                IsSeller = x.Satici,
                                IsLawyer = x.Avukat,
                                IsEmployee = x.Personel,
                                Phone1 = x.Telefon1,
                                Phone2 = x.Telefon2,
                                Email = x.EMail,
                                Fax = x.Faks,
                                MobilePhone = x.CepTelefonu,
                                Website = x.WebSite,
                                InvoiceType = x.FaturaTipi,
                                DeliveryType = x.GonderimTipi,
                                MailBox = x.MailKutusu,
                                CountryCode = x.UlkeKodu,
                                DefaultInvoiceType = x.VarsayilanFaturaTuru,
                                EDispatchMailBox = x.EIrsaliyeMailKutusu,
                                WarningMessage = x.UyariMesaji,
                                IsEDispatchUser = x.EIrsaliyeKullanicisi,
                                GroupCode1 = x.GrupKodu1,
                                GroupCode2 = x.GrupKodu2,
                                GroupCode3 = x.GrupKodu3,
                                GroupCode4 = x.GrupKodu4,
                                GroupCode5 = x.GrupKodu5,
                                GroupCode6 = x.GrupKodu6,
                                AccountType = x.HesapTuru,
                                IsForeignCurrency = x.Dovizli,
                                CurrencyCode = x.DovizKod,
                                IsLocked = x.Kilitli,
                                LockDescription = x.KilitAciklamasi,
                                DiscountRate = x.Iskonto1,
                                MaturityDay = x.VadeGunu,
                                ListPrice = x.ListeFiyat,
                                Description1 = x.Aciklama1,
                                Description2 = x.Aciklama2,
                                Description3 = x.Aciklama3,
                                Description4 = x.Aciklama4,
                                Description5 = x.Aciklama5,
                                Description6 = x.Aciklama6,
                                WarnOnCreditLimitExceed = x.KrediAsimindaUyar,
                                StopOnCreditLimitExceed = x.KrediAsimindaDurdur,
                                HasChequeNoteRisk = x.CekSenetRiski,
                                RiskLimit = x.RiskLimiti,
                                RiskDescription = x.RiskAciklama,
                                IsServicePersonnel = x.ServisPersoneli,
                                IDCardType = x.CuzdanTipi,
                                IDCardSerial = x.CuzdanSeri,
                                SerialNumber = x.SeriNo,
                                IdentityNumberPopulation = x.NufusTCKimlikNo,
                                MotherName = x.AnaAdi,
                                FatherName = x.BabaAdi,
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
                                RegistryOffice = x.NufusDairesi,
                                ReasonForIssue = x.VerilisNedeni,
                                DeliveryCustomerCode = x.TeslimCariKod,
                                Username = x.KullaniciAdi,
                                Password = default
                            }).ToList();

                // On this path the list holds at least one element, because an empty result has
                // already returned a failure above.
                return Response<GetCustomerGeneralInformationResponse>.SuccessResult(
                  new GetCustomerGeneralInformationResponse { Data = data });

            }
            catch (Exception ex)
            {
                // Catches everything thrown above, including ForbiddenException and repository
                // errors, and appends the exception message to a fixed prefix.
                return Response<GetCustomerGeneralInformationResponse>.Fail("Beklenmedik bir hata oluştu: " + ex.Message);
            }
        }


    }
    /// <summary>
    /// Declares no rules, so every request of this type passes this validator.
    /// </summary>
    public class GetCustomerGeneralInformationRequestValidator : AbstractValidator<GetCustomerGeneralInformationRequest>
    {
        public GetCustomerGeneralInformationRequestValidator()
        {

        }
    }

    /// <summary>
    /// Response payload with one DTO for each row that the stored procedure returned.
    /// </summary>
    public class GetCustomerGeneralInformationResponse
    {
        public List<CustomerGeneralInformationDto> Data { get; set; }
    }
}
