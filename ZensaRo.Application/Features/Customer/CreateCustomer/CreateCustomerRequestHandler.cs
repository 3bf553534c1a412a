/*
 * Creates or updates a customer record and its child records as one unit of work. It first checks
 * the save-customer permission flag and reads the caller's claims, then runs every database step
 * inside a single ReadCommitted transaction delegate. Inside the delegate the steps run in this
 * order: fill in a missing customer code, check for duplicates, save the main record, then save
 * bank accounts, notes, company employees, products and guarantors against the id the main save
 * returned. A duplicate found by the tax or identity check comes back as a Fail response from the
 * delegate. Other problems are thrown and turned into Fail responses by the outer catch blocks.
 */
using ZensaRo.Application.Exceptions;
using ZensaRo.Application.Models;
using ZensaRo.Application.Services;
using ZensaRo.Domain.Common;
using ZensaRo.Domain.Interfaces;
using FluentValidation;
using MediatR;
using Microsoft.AspNetCore.Http;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace ZensaRo.Application.Features.Customer.CreateCustomer
{
    public class CreateCustomerRequestHandler : IRequestHandler<CreateCustomerRequest, Response<CreateCustomerResponse>>
    {
        /// <summary>
        /// The stored procedure repository handles every database call, including the transaction
        /// wrapper. The child saves must go through this same repository instance.
        /// </summary>
        private IStoredProcedureRepository _storedProcedureRepository;
        private IHttpContextAccessor _contextAccessor;
        private UserPermissionService _permission;

        /// <summary>
        /// Takes the repository, the HTTP context accessor and the permission service from
        /// dependency injection and keeps them for Handle.
        /// </summary>
        public CreateCustomerRequestHandler(
            IStoredProcedureRepository storedProcedureRepository,
            IHttpContextAccessor contextAccessor,
            UserPermissionService permission)
        {
            _storedProcedureRepository = storedProcedureRepository;
            _contextAccessor = contextAccessor;
            _permission = permission;
        }

        /// <summary>
        /// Returns a Response in every outcome instead of letting exceptions escape. A CustomerId
        /// that is null or -1 means the request creates a customer; any other value means it
        /// updates that customer.
        /// </summary>
        public async Task<Response<CreateCustomerResponse>> Handle(CreateCustomerRequest request, CancellationToken cancellationToken)
        {
            try
            {
                // The permission check runs before any claim is read or any database call is made.
                // The ForbiddenException it throws is caught below and becomes a Fail response.
                if (!_permission.UserPermissions.CariKartKaydet)
                {
                    throw new ForbiddenException();
                }

                // The user name from the claims is used as the fallback for the
                // KayitYapanKullanici value on the main record and on each note.
                var _UserName = ClaimsExtensions.GetUserName(_contextAccessor.HttpContext.User);
                var _userId = ClaimsExtensions.GetUserIdValue(_contextAccessor.HttpContext.User);
                var _fullName = ClaimsExtensions.GetFullName(_contextAccessor.HttpContext.User);
                var _branchId = ClaimsExtensions.GetBranchId(_contextAccessor.HttpContext.User);



                // The Response the delegate returns is passed back unchanged. Exceptions thrown
                // inside the delegate propagate out of this await to the catch blocks.
                return await _storedProcedureRepository.ExecuteInTransactionAsync(
                        async transaction =>
                        {
                            // When no code is supplied, the request's own CustomerCode is
                            // overwritten with a generated one. The collision check and the main
                            // save then both use that generated code.
                            if (string.IsNullOrWhiteSpace(request.CustomerCode))
                            {
                                var carikoduResult = await _storedProcedureRepository.ExecuteScalarAsync<string>("p_CariKoduOlustur", new Dictionary<string, object> { { "TIP", -1 } });
                                // Only the first scalar returned by the generator is used. If it
                                // returns nothing, the exception thrown here ends in the general
                                // catch.
                                request.CustomerCode = carikoduResult.Data.FirstOrDefault() ?? throw new Exception("Cari kodu oluşturulamadı.");
                            }





                            // This check runs only for new customers that have at least one of
                            // TaxNumber or IdentityNumber. For example, CustomerId null with
                            // TaxNumber "123" runs the check, while CustomerId 15 skips it
                            // whatever the numbers are.
                            if ((!string.IsNullOrEmpty(request.TaxNumber) || !string.IsNullOrEmpty(request.IdentityNumber)) && ((request.CustomerId ?? -1) == -1))
                            {
                                var checkResult = await _storedProcedureRepository.ExecuteQueryAsync<int>(
                                    "p_CariKoduKontrolu",
                                    new Dictionary<string, object>
                                    {
                                        { "ID", request.CustomerId ?? -1 },
                                        { "VergiNumarasi", request.TaxNumber },
                                        { "TCKimlikNo", request.IdentityNumber }
                                    });


                                // Any returned row at all counts as an existing match. The
                                // delegate returns a Fail response here and does not throw.
                                if (checkResult.Data.Any())
                                {
                                    return Response<CreateCustomerResponse>.Fail("Aynı vergi veya TC numarası ile kayıt mevcut.");
                                }
                            }

                            var param = new Dictionary<string, object>
                            {
                                { "CariKodu", request.CustomerCode }
                            };


                            // Looks up the customer that already holds this customer code, so the
                            // code can be checked for a collision before saving.
                            var checkCustomerResult = await _storedProcedureRepository.ExecuteQueryAsync<Models.Customer.Entity.CarilerV2>("p_CariGetir", param);

                            if (checkCustomerResult != null && checkCustomerResult.Data != null && checkCustomerResult.Data.Any())
                            {
                                // For a new customer, any existing holder of the code is a
                                // collision.
                                if ((request.CustomerId ?? -1) == -1)
                                {
                                 
                                        throw new NoCustomerFoundException("Cari Kodu Daha Önce Kullanılmış.");
                                   
                                }
                                else if (request.CustomerId != checkCustomerResult.Data.FirstOrDefault().CariID)
                                {

                                    throw new NoCustomerFoundException("Cari Kodu Daha Önce Kullanılmış.");
                                }

                            }

                            // Maps the request onto the save procedure's parameters. CariID is -1
                            // for new records. Null tax and identity numbers become empty strings,
                            // and null discount, maturity day and risk limit become 0. A BirthDate
                            // with a year before 1800, such as the default 0001-01-01, is sent as
                            // null. KayitYapanKullanici falls back to the claim user name when
                            // RegisteredByUser is empty. WarningMessage is trimmed.
                            var cariSaveParams = new Dictionary<string, object> {
                                  { "CariID", request.CustomerId ?? -1 },
                                   { "Durum", request.Status },
                                    { "SubelerID", request.BranchesId },
                                    { "KayitTarihi", request.RegistrationDate },
                                    { "CariKod", request.CustomerCode },
                                    { "CariIsim", request.CustomerName },
                                    { "Adres", request.Address },
                                    { "Ilce", request.District },
                                    { "Il", request.City },
                                    { "Ulke", request.Country },
                                    { "Bolge", request.Region },
                                    { "VergiDairesi", request.TaxOffice },
                                    { "VergiNumarasi", request.TaxNumber ?? string.Empty },
                                    { "TCKimlikNo", request.IdentityNumber ?? string.Empty },
                                    { "PostaKodu", request.PostalCode },
                                    { "Alici", request.IsBuyer },
                                    { "Satici", request.IsSeller },
                                    { "Personel", request.IsStaff },
                                    { "Telefon1", request.Phone1 },
                                    { "Telefon2", request.Phone2 },
                                    { "EMail", request.Email },
                                    { "Faks", request.Fax },
                                    { "CepTelefonu", request.MobilePhone },
                                    { "WebSite", request.Website },
                                    { "GrupKodu1ID", request.GroupCode1Id },
                                    { "GrupKodu2ID", request.GroupCode2Id },
                                    { "GrupKodu3ID", request.GroupCode3Id },
                                    { "GrupKodu4ID", request.GroupCode4Id },
                                    { "GrupKodu5ID", request.GroupCode5Id },
                                    { "GrupKodu6ID", request.GroupCode6Id },
                                    { "HesapTuru", request.AccountType },
                                    { "Kilitli", request.IsLocked},
                                    { "KilitAciklamasi", request.LockDescription},
                                    { "Dovizli", request.HasCurrency},
                                    { "DovizID", request.CurrencyId},
                                    { "Iskonto1", request.Discount1 ?? 0 },
                                    { "VadeGunu", request.MaturityDay ?? 0},
                                    { "ListeFiyat", request.ListPrice},
                                    { "Aciklama1", request.Note1},
                                    { "Aciklama2", request.Note2},
                                    { "Aciklama3", request.Note3},
                                    { "Aciklama4", request.Note4},
                                    { "Aciklama5", request.Note5},
                                    { "Aciklama6", request.Note6},
                                    { "KrediAsimindaUyar", request.WarnOnCreditExceeded},
                                    { "KrediAsimindaDurdur", request.StopOnCreditExceeded},
                                    { "CekSenetRiski", request.CheckNoteRisk},
                                    { "RiskLimiti", request.RiskLimit ?? 0 },
                                    { "CuzdanTipi", request.WalletType},
                                    { "CuzdanSeri", request.WalletSeries},
                                    { "SeriNo", request.SerialNumber},
                                    { "NufusTCKimlikNo", request.NationalIdNumber},
                                    { "BabaAdi", request.FatherName},
                                    { "AnaAdi", request.MotherName},
                                    { "DogumYeri", request.BirthPlace},
                                    { "DogumTarihi", request.BirthDate.HasValue && request.BirthDate.Value.Year < 1800 ? null : (object)request.BirthDate },
                                    { "MedeniHali", request.MaritalStatus},
                                    { "Uyrugu", request.Nationality},
                                    { "Cinsiyeti", request.Gender},
                                    { "NufusIlce", request.PopulationDistrict},
                                    { "NufusIl", request.PopulationCity},
                                    { "MahalleKoy", request.NeighborhoodVillage},
                                    { "CiltNo", request.VolumeNumber},
                                    { "AileSiraNo", request.FamilyOrderNumber},
                                    { "NufusDairesi", request.PopulationOffice},
                                    { "VerilisNedeni", request.IssuanceReason},
                                    { "KayitYapanKullanici", string.IsNullOrEmpty(request.RegisteredByUser) ? _UserName : request.RegisteredByUser },
                                    { "AnaCariID", request.ParentCustomerId },
                                    { "DagitimCariID", request.DistributionCustomerId },
                                    { "TeslimCariID", request.DeliveryCustomerId},
                                    {"ServisPersoneli",request.IsServiceStaff },
                                    {"RiskAciklama",request.RiskDescription },
                                    {"Avukat",request.IsLawyer },
                                    {"FaturaTipi",request.InvoiceType},
                                    {"GonderimTipi",request.DispatchType },
                                    {"MailKutusu",request.Mailbox},
                                    {"UlkeKodu",request.CountryCode},
                                    {"VarsayilanFaturaTuru",request.DefaultInvoiceType},
                                    {"FirmaTuru",request.CompanyType},
                                    {"EIrsaliyeMailKutusu",request.EInvoiceMailbox},
                                    {"EIrsaliyeKullanicisi",request.IsEInvoiceUser},
                                     {"UyariMesaji",request.WarningMessage?.Trim()}

                                     };

                            // Holds the id of the saved main record, which every child record
                            // below is linked to through CariID.
                            var savedId = 0;

                            // Both branches call the same procedure. The only difference is the
                            // scalar type the result is read as before it is converted to int.
                            if ((request.CustomerId ?? -1) == -1)
                            {
                                // The insert result is read as a decimal and converted. For
                                // example, a returned 42m becomes savedId 42.
                                var saveResult = await _storedProcedureRepository.ExecuteScalarAsync<decimal>("p_CariKaydet", cariSaveParams);

                                if (!saveResult.IsSuccess)
                                {
                                    return Response<CreateCustomerResponse>.Fail("Cari kaydı başarısız: " + saveResult.ErrorMessage);
                                }

                                // First throws if Data is empty. That exception ends in the
                                // general catch rather than in the IsSuccess branch above.
                                var saveresult = saveResult.Data.First();
                                savedId = Convert.ToInt32(saveresult);
                            }
                            else
                            {
                                // The update result is read directly as an int.
                                var saveResult = await _storedProcedureRepository.ExecuteScalarAsync<int>("p_CariKaydet", cariSaveParams);
                                if (!saveResult.IsSuccess)
                                {
                                    return Response<CreateCustomerResponse>.Fail("Cari kaydı başarısız: " + saveResult.ErrorMessage);
                                }

                                var saveresult = saveResult.Data.First();
                                savedId = Convert.ToInt32(saveresult);
                            }

                            // 3. CariBankaHesaplari
                            foreach (var bank in request.BankAccounts)
                            {
                                // A null CustomerBankAccountId is sent as -1, the same new-record
                                // marker used for customers. A null CurrencyCode is sent
                                // explicitly as DBNull.Value.
                                var bankParams = new Dictionary<string, object>
                                {
                                    { "CariBankaHesaplariID", bank.CustomerBankAccountId ?? -1 },
                                    { "CariID", savedId },
                                    { "BankaAdi", bank.BankName },
                                    { "SubeAdi", bank.BranchName },
                                    { "IbanNo", bank.IbanNumber },
                                    { "HesapNumarasi", bank.AccountNumber },
                                    { "SwiftKodu", bank.SwiftCode },
                                    { "DovizKod", bank.CurrencyCode ?? (object)DBNull.Value }
                                };

                                var bankResult = await _storedProcedureRepository.ExecuteNonQueryAsync("p_CariBankaHesaplariKaydet", bankParams);
                                // A failed child save is thrown rather than returned, so it leaves
                                // the transaction delegate. The caller then sees the general
                                // "Beklenmedik" prefix in front of this message.
                                if (!bankResult.IsSuccess)
                                {
                                    throw new Exception("Cari banka hesabı kaydı başarısız: " + bankResult.ErrorMessage);
                                }
                            }

                            // 4. CariNotlar
                            foreach (var note in request.Notes)
                            {
                                // Each note uses the same user fallback as the main record. A null
                                // NoteId is sent as -1.
                                var noteParams = new Dictionary<string, object>
                                {
                                    { "Id", note.NoteId ?? -1 },
                                    { "Not", note.Text },
                                    { "KayitTarihi", note.CreatedAt },
                                    { "KayitYapanKullanici", string.IsNullOrEmpty(request.RegisteredByUser) ? _UserName : request.RegisteredByUser },
                                    { "CariID", savedId }
                                };

                                var noteResult = await _storedProcedureRepository.ExecuteNonQueryAsync("p_CariNotlarKaydet", noteParams);
                                // Like the bank account step, this failure is thrown and ends in
                                // the general catch.
                                if (!noteResult.IsSuccess)
                                {
                                    throw new Exception("Cari not kaydı başarısız: " + noteResult.ErrorMessage);
                                }
                            }

                            // 6. CariFirmaCalisanlari
                            foreach (var emp in request.CustomerCompanyEmployees)
                            {
                                // Links each company employee to savedId. A null
                                // CustomerCompanyEmployeeId is sent as -1.
                                var empParams = new Dictionary<string, object>
                                {
                                    { "CariFirmaCalisanlariID", emp.CustomerCompanyEmployeeId ?? -1 },
                                    { "CariID", savedId },
                                    { "CalisanAdSoyad", emp.FullName },
                                    { "CalisanCepTelefonu", emp.PhoneNumber },
                                    { "CalisanEMail", emp.Email },
                                    { "CalisanEmailGonder", emp.SendEmail },
                                    { "CalisanGorevi", emp.JobTitle },
                                    { "CalisanDahili", emp.ExtensionNumber },
                                    { "CalisanSmsGonder", emp.SendSms }
                                };

                                var empResult = await _storedProcedureRepository.ExecuteNonQueryAsync("p_CariFirmaCalisanlariKaydet", empParams);
                                // A failed employee save is thrown so the remaining child saves do
                                // not run.
                                if (!empResult.IsSuccess)
                                {
                                    throw new Exception("Cari firma çalışanı kaydı başarısız: " + empResult.ErrorMessage);
                                }
                            }

                            // 7. CariUrunler
                            foreach (var product in request.CustomerProducts)
                            {
                                // Links each product to savedId. A null product Id is sent as -1,
                                // and the other fields are passed through unchanged.
                                var productParams = new Dictionary<string, object>
                                {
                                    { "Id", product.Id ?? -1 },
                                    { "CariID", savedId },
                                    { "MarkaId", product.BrandId },
                                    { "ModelId", product.ModelId },
                                    { "ImeiNo", product.ImeiNumber },
                                    { "PlakaNo", product.PlateNumber },
                                    { "SeriNo", product.SerialNumber },
                                    { "Yili", product.Year },
                                    { "KM", product.Mileage },
                                    { "SatinAlmaBaslangic", product.PurchaseStartDate },
                                    { "SatinAlmaBitis", product.PurchaseEndDate }
                                };

                                var productResult = await _storedProcedureRepository.ExecuteNonQueryAsync("p_CariUrunlerKaydet", productParams);
                                // A failed product save is thrown, which skips the guarantor step.
                                if (!productResult.IsSuccess)
                                {
                                    throw new Exception("Cari ürün kaydı başarısız: " + productResult.ErrorMessage);
                                }
                            }

                            // Each guarantor row pairs this customer (CariID) with the guarantor
                            // customer given in CustomerGuarantorId (Kefil_Id).
                            foreach (var guarantor in request.CustomerGuarantorDto)
                            {

                                // A null guarantor Id is sent as -1.
                                var guarantorParams = new Dictionary<string, object>
                                {
                                { "Id", guarantor.Id ?? -1 },
                                { "CariID", savedId },
                                { "Kefil_Id", guarantor.CustomerGuarantorId },
                                };
                                var guarantorResult = await _storedProcedureRepository.ExecuteNonQueryAsync("p_CariKefilKaydet", guarantorParams);
                                // A failed guarantor save is thrown like the other child saves.
                                if (!guarantorResult.IsSuccess)
                                {
                                    throw new Exception("Cari kefil kaydı başarısız: " + guarantorResult.ErrorMessage);
                                }
                            }
                            // This success response is reached only after every child collection
                            // has been processed. For an update, it returns the id the save
                            // procedure produced.
                            return Response<CreateCustomerResponse>.SuccessResult(new CreateCustomerResponse { CustomerId = savedId });
                        },
                        TransactionIsolationLevel.ReadCommitted,
                        cancellationToken);
            }
            catch (DuplicateCustomerException ex)
            {
                // Adds a duplicate-specific prefix to the exception message.
                return Response<CreateCustomerResponse>.Fail("Cari daha önce kayıt edilmiş: " + ex.Message);
            }
            catch (Exception ex)
            {
                // Any other exception becomes a Fail response that carries its message, so the
                // caller never receives a thrown exception from this handler.
                return Response<CreateCustomerResponse>.Fail("Beklenmedik bir hata oluştu: " + ex.Message);
            }
        }
    }
}
