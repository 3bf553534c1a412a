/*
 * Saves, deletes or cancels a customer or own cheque or promissory-note record by calling stored
 * procedures through the stored-procedure repository, driven by a MediatR request. Every operation
 * first needs the CekSenet permission. A save then checks the customer and the amount, runs the
 * risk-limit check for own documents and fills in a payroll number. It writes the record, logs a
 * document movement for new records, and either posts or removes the customer account entry. The
 * payroll number and the saved record ID produced early in the save feed every later procedure
 * call, so the steps must keep their order, and any exception is turned into a failed response.
 */
using ZensaRo.Application.Enums;
using MediatR;
using Swashbuckle.AspNetCore.Annotations;
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Security.Claims;
using System.Threading;
using System.Threading.Tasks;
using ZensaRo.Domain.Interfaces;
using ZensaRo.Domain.Repositories;
using ZensaRo.Application;
using Microsoft.AspNetCore.Http;
using ZensaRo.Application.Services;
using ZensaRo.Application.Exceptions;
using ZensaRo.Application.Models;
using ZensaRo.Application.Models.Customer.Entity;
using FluentValidation;
using ZensaRo.Application.Models.Bank.Entity;
using System.Security.Cryptography;
using Microsoft.Extensions.Configuration;
using ZensaRo.Application.Parameters;
using System.Drawing.Imaging;
using System.Collections.Generic;
using Microsoft.EntityFrameworkCore.Infrastructure;
using ZensaRo.Domain.Common;

namespace ZensaRo.Application.Features.Bank.CheckBillProcess
{
    /// <summary>
    /// Carries one record operation together with every field of the cheque or note; the save path
    /// passes most fields straight to the stored procedures under their procedure parameter names.
    /// </summary>
    public class CheckBillProcessRequest : IRequest<Models.Response<CheckBillProcessResponse>>
    {
        /// <summary>
        /// islem selects the handler branch: Yeni and Kaydet both save, Sil deletes, Vazgec only
        /// echoes the ID, and any other value returns a success message without touching data.
        /// </summary>
        [SwaggerSchema("KayitIslemi ( Yeni, Kaydet, Sil, Vazgec, Temizle, Yenile ) ", Nullable = false)]
        [Required]
        public RecordOperation islem { get; set; }

        /// <summary>
        /// A save rejects zero; negative values are not checked here and reach the procedures as
        /// given.
        /// </summary>
        [Required][SwaggerSchema("Tutar (zorunlu)",Nullable =false)]
        public required decimal Amount { get; set; }

        /// <summary>
        /// -1 marks a new record: the save stores it as new, reads the returned ID and writes a
        /// first document movement, while any other value updates the existing record without a new
        /// movement.
        /// </summary>
        [Required]
        [SwaggerSchema("CekSenet Id (zorunlu)", Nullable = false)]
        public required int ID { get; set; } = -1;

        /// <summary>
        /// The -1 default fails the save's customer check, which rejects any negative value.
        /// </summary>
        [Required]
        [SwaggerSchema("Cari Id (zorunlu)", Nullable = false)]
        public required int CustomerId { get; set; } = -1;

        [Required]
        [SwaggerSchema("Cari Adi", Nullable = false)]
        public required string CustomerName { get; set; } = "";

        [Required]
        [SwaggerSchema("AC", Nullable = false)]
        public required string AC { get; set; } = "";

        /// <summary>
        /// Only the four listed values are handled. The "Kendi" prefix drives the risk check, the
        /// debit posting and the company name as principal debtor, and the "Müşteri" prefix drives
        /// the credit posting and keeps the given principal debtor; any other text skips all of
        /// these.
        /// </summary>
        [Required]
        [SwaggerSchema("İşlem Türü (zorunlu) ( Müşteri Çeki,Müşteri Senedi,Kendi Çekim,Kendi Senedim )",Nullable =false)]
        public required string TransactionType { get; set; } = "Kendi Çekim";

        /// <summary>
        /// Null, empty or whitespace-only values make the save generate a payroll number, which
        /// then overwrites this property on the request.
        /// </summary>
        [SwaggerSchema("Bordro No", Nullable = true)]
        public string? PayrollNo { get; set; } = "";

        /// <summary>
        /// Like the other two dates, this defaults to the local time at which the object is built;
        /// it serves as the record date, the movement date and the customer entry date.
        /// </summary>
        [SwaggerSchema("Kayit Tarihi", Nullable = true)]
        public DateTime? RecordDate { get; set; } = DateTime.Now;

        /// <summary>
        /// Used only for customer documents; own documents replace it with the company name taken
        /// from the user's claims.
        /// </summary>
        [SwaggerSchema("AsilBorclu", Nullable = true)]
        public string? PrincipalDebtor { get; set; } = "";

        [SwaggerSchema("CireEden", Nullable = true)]
        public string? Endorer { get; set; } = "";

        /// <summary>
        /// Only true posts a customer entry; false or null deletes any entry already linked to the
        /// record.
        /// </summary>
        [SwaggerSchema("CariyeIslensin", Nullable = true)]
        public bool? ProcessedToTheCustomer { get; set; } = false;

        [SwaggerSchema("Vade Tarihi", Nullable = true)]
        public DateTime? MaturityDate { get; set; } = DateTime.Now;

        [SwaggerSchema("Odeme Tarihi", Nullable = true)]
        public DateTime? PaymentDate { get; set; } = DateTime.Now;

        [SwaggerSchema("Tipi", Nullable = true)]
        public string? Type { get; set; } = "";

        [SwaggerSchema("HesapNo", Nullable = true)]
        public string? AccountNo { get; set; } = "";

        [SwaggerSchema("Banka", Nullable = true)]
        public string? Bank { get; set; } = "";

        [SwaggerSchema("Sube", Nullable = true)]
        public string? Branch { get; set; } = "";

        [SwaggerSchema("Il", Nullable = true)]
        public string? City { get; set; } = "";

        [SwaggerSchema("SeriNo", Nullable = true)]
        public string? SerialNo { get; set; } = "";

        [SwaggerSchema("Aciklama1", Nullable = true)]
        public string? Description1 { get; set; } = "";

        /// <summary>
        /// The -1 default is sent unchanged to both the record save and the customer entry.
        /// </summary>
        [SwaggerSchema("GrupKodu1ID", Nullable = true)]
        public int? GroupCode1ID { get; set; } = -1;

        [SwaggerSchema("TaksitBaglanti", Nullable = true)]
        public string? InstallmentConnection { get; set; } = "";

        /// <summary>
        /// Passed to the save procedure as given, with -1 when not set.
        /// </summary>
        [SwaggerSchema("TaksitID", Nullable = true)]
        public int? InstallmentID { get; set; } = -1;

    }

    /// <summary>
    /// Runs the request against stored procedures, using the injected repositories, the HTTP
    /// context accessor for the caller's claims and the permission service.
    /// </summary>
    public class CheckBillProcessRequestHandler : IRequestHandler<CheckBillProcessRequest, ZensaRo.Application.Models.Response<CheckBillProcessResponse>>
    {
        private IStoredProcedureRepository _StProRepo;
        private IBankRepository _BankRepo;
        private IHttpContextAccessor _httpContextAccessor;
        private readonly UserPermissionService _userPermissionService;

        public CheckBillProcessRequestHandler(
              IStoredProcedureRepository storedProcedureRepository,
            IBankRepository bankRepository,
            ICustomerRepository customerRepository, 
            IHttpContextAccessor contextAccessor,
            UserPermissionService permission

            )
        {
            this._StProRepo = storedProcedureRepository;
            this._BankRepo = bankRepository;
            this._httpContextAccessor = contextAccessor;
            this._userPermissionService = permission;

        }

        /// <summary>
        /// Returns a Response holding the record ID and a message. Business-rule failures are
        /// thrown and caught at the end, while procedure failures return Fail directly.
        /// </summary>
        public async Task<Models.Response<CheckBillProcessResponse>> Handle(CheckBillProcessRequest request, CancellationToken cancellationToken)
        {
            try
            {
                // This runs before the operation switch, so even Vazgec and the default branch
                // need the permission.
                if (!this._userPermissionService.UserPermissions.CekSenet)
                    throw new ForbiddenException();

                // Claims are read for every operation. The user name is stored as the recording
                // user, and the branch ID is used only for the customer entry.
                String _UserName = _httpContextAccessor.HttpContext.User.GetUserName();
                var _UserId = _httpContextAccessor.HttpContext.User.GetUserIdValue();
                String _FullName = _httpContextAccessor.HttpContext.User.GetFullName();
                string _branchId = _httpContextAccessor.HttpContext.User.GetBranchId();


                switch (request.islem)
                {
                    // Yeni has no body, so it falls through and runs the same save as Kaydet.
                    case RecordOperation.Yeni:

                    case RecordOperation.Kaydet:

                        // The -1 default of CustomerId fails here, as does any other negative ID.
                        if (Convert.ToInt32(request.CustomerId) < 0) 
                        {
                            throw new GlobalException("Cari seçmelisiniz. \n Lütfen cari rehberinden bir cari seçiniz.");
                        }

                        if (Convert.ToDecimal(request.Amount) == 0)
                        {
                            throw new GlobalException("Tutar sıfır olamaz. \n Lütfen tutar kısmını doldurun.");
                        }



                        #region Risk-KrediLimiti
                        var spparamCustomer = new Dictionary<string, object>
                        {
                            { "ID", request.CustomerId },
                        };
                        // Loads the customer by ID; its first row supplies the risk limit and the
                        // two risk flags.
                        var resultCustomer = await _StProRepo.ExecuteQueryAsync<Models.Customer.Entity.CarilerV2>("p_CariGetirID", spparamCustomer);

                        // A null result, null data or no rows throws NoCustomerFoundException,
                        // which the catch turns into a failed response.
                        if (resultCustomer == null || resultCustomer.Data == null || !resultCustomer.Data.Any())
                        {
                            throw new NoCustomerFoundException("Göndermiş olduğunuz filtrelere göre cari kayıt bulunamamaktadır.");
                        }

                        // ilkTutar stays zero, so both checks below compare the current balance
                        // plus the full amount against the limit.
                        decimal ilkTutar = 0;
                        string riskUyari = "";

                        var cariparametre = new CariParametreleri();
                        // Convert.ToDecimal and Convert.ToBoolean turn null into 0 and false, so a
                        // customer with no limit set has a limit of 0 and both flags off.
                        decimal riskLimiti = Convert.ToDecimal( resultCustomer.Data.FirstOrDefault().RiskLimiti );
                        cariparametre.RiskAsimindaUyar = Convert.ToBoolean(resultCustomer.Data.FirstOrDefault().KrediAsimindaUyar);
                        cariparametre.RiskAsimindaDurdur = Convert.ToBoolean(resultCustomer.Data.FirstOrDefault().KrediAsimindaDurdur);

                        // The risk check runs only for own cheques and notes; customer documents
                        // skip it.
                        if (request.TransactionType.StartsWith("Kendi"))
                        {
                            decimal tutar = Convert.ToDecimal(request.Amount);
                            // Example: balance 900, amount 200 and limit 1000 give 1100 > 1000, so
                            // the save stops with the limit formatted to two decimals in the
                            // message. With amount 100 the sum equals the limit and passes.
                            if (cariparametre.RiskAsimindaDurdur)
                            {

                                var spparamRiskDurdur = new Dictionary<string, object>
                                {
                                    { "CariID", request.CustomerId }
                                };
                                var resultRiskDurdur = await _StProRepo.ExecuteQueryAsync<CariBakiyeProcedure>("p_CariBakiyeGetir", spparamRiskDurdur);

                                // If the balance procedure returns no rows, the save ends with a
                                // Fail response and nothing is written.
                                if (resultRiskDurdur?.Data == null || !resultRiskDurdur.Data.Any())
                                {
                                    return Models.Response<CheckBillProcessResponse>.Fail(["Göndermiş olduğunuz filtrelere göre kayıt bulunamamaktadır."]);
                                }

                                if (Convert.ToDecimal(resultRiskDurdur.Data.FirstOrDefault().Bakiye) + (tutar - ilkTutar) > riskLimiti)
                                {
                                    throw new GlobalException("Uyarı! Risk limiti aşımı(Limit:" + string.Format("{0:N2}", riskLimiti) + "). İşleminiz durduruldu.");
                                }
                            }
                            // Repeats the same balance query and comparison. When the limit is
                            // exceeded it keeps the warning for the success message and the save
                            // continues.
                            if (cariparametre.RiskAsimindaUyar)
                            {
                                var spparamRiskUyar = new Dictionary<string, object>
                                {
                                    { "CariID", request.CustomerId }
                                };
                                var resultRiskUyar = await _StProRepo.ExecuteQueryAsync<CariBakiyeProcedure>("p_CariBakiyeGetir", spparamRiskUyar);

                                if (resultRiskUyar?.Data == null || !resultRiskUyar.Data.Any())
                                {
                                    return Models.Response<CheckBillProcessResponse>.Fail(["Göndermiş olduğunuz filtrelere göre kayıt bulunamamaktadır."]);
                                }

                                if (Convert.ToDecimal(resultRiskUyar.Data.FirstOrDefault().Bakiye) + (tutar - ilkTutar) > riskLimiti)
                                {
                                    riskUyari = "Uyarı! Risk limiti aşımı(Limit:" + string.Format("{0:N2}", riskLimiti) + "). İşleminiz devam edecektir.";
                              }
                            }
                        }
                        #endregion

                        // A missing payroll number is fetched from p_CekSenetBordroNoOlustur,
                        // keyed by the transaction type.
                        if ((request.PayrollNo ?? "").Trim().Length == 0)
                        {

                            var spparamPayroll = new Dictionary<string, object>
                            {
                                { "Tip", request.TransactionType }
                            };
                            var resultPayroll= await _StProRepo.ExecuteQueryAsync<string>("p_CekSenetBordroNoOlustur", spparamPayroll);

                            // An empty result ends the save with a Fail before any record is
                            // written.
                            if (resultPayroll?.Data == null || !resultPayroll.Data.Any())
                            {
                                return Models.Response<CheckBillProcessResponse>.Fail(["Göndermiş olduğunuz filtrelere göre kayıt bulunamamaktadır."]);
                            }

                            // The first returned string becomes the request's PayrollNo, so the
                            // record, the movement and the customer entry's FisNo all share it.
                            string _payroll = resultPayroll.Data.FirstOrDefault();
                            request.PayrollNo = Convert.ToString( _payroll );
                        }

                        #region Asil Borclu
                        //Asil Borclu
                        string asilBorc = "";
                        // Customer documents keep the given PrincipalDebtor, own documents use the
                        // company name from the user's claims, and any other type sends an empty
                        // string.
                        switch (request.TransactionType)
                        {
                            case "Müşteri Çeki":
                                asilBorc = request.PrincipalDebtor;
                                break;
                            case "Müşteri Senedi":
                                asilBorc = request.PrincipalDebtor;
                                break;
                            case "Kendi Çekim":
                                asilBorc = _httpContextAccessor.HttpContext.User.GetCompanyName();
                                break;
                            case "Kendi Senedim":
                                asilBorc = _httpContextAccessor.HttpContext.User.GetCompanyName();
                                break;
                            default:
                                asilBorc = "";
                                break;
                        }
                        #endregion

                        #region cekSenetKaydet
                        //cekSenet Kaydet


                        var spparamSaveCheckbill = new Dictionary<string, object>
                        {
                            { "ID", request.ID },
                        { "IslemTuru", request.TransactionType },
                        { "BordroNo", request.PayrollNo },
                        { "KayitTarihi", request.RecordDate },
                        { "CariID", request.CustomerId },
                        { "CariIsim", request.CustomerName },
                        { "AC", request.AC },
                        { "AsilBorclu", asilBorc },
                        { "CiroEden", request.Endorer },
                        { "CariyeIslensin", request.ProcessedToTheCustomer },
                        { "VadeTarihi", request.MaturityDate },
                        { "OdemeTarihi", request.PaymentDate },
                        { "Tipi", request.Type },
                        { "HesapNo", request.AccountNo },
                        { "Banka", request.Bank },
                        { "Sube", request.Branch },
                        { "Il", request.City },
                        { "SeriNo", request.SerialNo },
                        { "Aciklama1", request.Description1 },
                        { "Tutar", request.Amount },
                        { "KayitYapanKullanici", _UserName },
                        { "GrupKodu1ID", request.GroupCode1ID },
                        { "TaksitBaglanti", request.InstallmentConnection },
                        { "TaksitID", request.InstallmentID }
                        };
                        int savedIdcheckbill = 0;
                        // ID -1 saves a new record: the procedure's first returned value is read
                        // as decimal and converted to int as the new ID. Other IDs read the first
                        // returned value directly as int.
                        if (request.ID == -1)
                        {
                            var softPro = await _StProRepo.ExecuteQueryAsync<decimal>
                          ("p_CekSenetKaydet", spparamSaveCheckbill);

                            // A failed save returns its error at once, before any movement or
                            // customer entry is written.
                            if (!softPro.IsSuccess)
                            {
                                return Models.Response<CheckBillProcessResponse>.Fail([softPro.ErrorMessage]);
                            }
                            var _id = softPro.Data.FirstOrDefault();
                            savedIdcheckbill = Convert.ToInt32(_id);
                        }
                        else
                        {
                            var softPro = await _StProRepo.ExecuteQueryAsync<int>
                          ("p_CekSenetKaydet", spparamSaveCheckbill);

                            if (!softPro.IsSuccess)
                            {
                                return Models.Response<CheckBillProcessResponse>.Fail([softPro.ErrorMessage]);
                            }
                            savedIdcheckbill = softPro.Data.FirstOrDefault();
                        }

                        #endregion

                        #region cekSenetIslemKaydet 

                        //Evrak hareketi
                        string evrakTipi = "";
                        string isID = "";
                        // Customer documents log the status Portföy and own documents Ciro, both
                        // with the customer ID as IslemID; other types leave both strings empty.
                        if (request.TransactionType.StartsWith("Müşteri"))
                        {
                            evrakTipi = "Portföy";
                            isID = request.CustomerId.ToString();
                        }
                        else if (request.TransactionType.StartsWith("Kendi"))
                        {
                            evrakTipi = "Ciro";
                            isID = request.CustomerId.ToString();
                        }

                        // Only records with a negative ID get this first movement; updates write
                        // none.
                        if (Convert.ToInt32(request.ID) < 0)
                        {

                            // The movement points at the saved record both as CekSenetID and as
                            // UstID, and carries the payroll number and first description.
                            var spparamCheckbillTransation = new Dictionary<string, object>
                        {
                            { "ID", -1 },
                            { "CekSenetID", savedIdcheckbill },
                            { "EvrakDurumu",evrakTipi },
                            { "IslemID", isID},
                            { "IslemTarihi", request.RecordDate },
                            { "BordroNo", request.PayrollNo },
                            { "Aciklama", request.Description1 },
                            { "Kullanici", _UserName },
                            { "@Baglanti", null },
                            { "UstID", savedIdcheckbill }
                        };

                            var executeCheckBillTrans= await _StProRepo.ExecuteQueryAsync<decimal>
                                ("p_CekSenetIslemKaydet", spparamCheckbillTransation);

                            if (!executeCheckBillTrans.IsSuccess)
                            {
                                return Models.Response<CheckBillProcessResponse>.Fail([executeCheckBillTrans.ErrorMessage]);
                            }
                        }

                        #endregion

                        #region cariHareketi
                        //Cariye İşlenebilirse
                        if ( request.ProcessedToTheCustomer == true ) 
                        {
                            string BA = "";
                            decimal borc = 0;
                            decimal alacak = 0;
                            string aciklama = "";

                            // Own documents post a debit (BA "B") and customer documents a credit
                            // (BA "A"). For example, a Müşteri Çeki of 500 with serial S1 and
                            // description D gives Borc 0, Alacak 500 and Aciklama "Müşteri Çeki -
                            // S1/D"; other types post zeros with an empty BA.
                            if (request.TransactionType.StartsWith("Kendi"))
                            {
                                //Borc
                                BA = "B";
                                borc = Convert.ToDecimal(request.Amount);
                                alacak = 0;
                                aciklama = request.TransactionType + " - " + request.SerialNo + "/" + request.Description1;
                            }
                            else if (request.TransactionType.StartsWith("Müşteri"))
                            {
                                //Alacak
                                BA = "A";
                                borc = 0;
                                alacak = Convert.ToDecimal(request.Amount);
                                aciklama = request.TransactionType + " - " + request.SerialNo + "/" + request.Description1;
                            }

                            // The entry is tied to the record by CekSenetID and uses the payroll
                            // number as FisNo and the user's branch as SubeID; currency amounts
                            // are zero, and Tip is fixed as "CS".
                            var spparamTransaction = new Dictionary<string, object>
                            {
                                { "CekSenetID", savedIdcheckbill },
                                { "SubeID", _branchId },
                                { "CariID", request.CustomerId },
                                { "Tarih", request.RecordDate },
                                { "VadeTarihi", request.MaturityDate },
                                { "FisNo", request.PayrollNo },
                                { "HareketTipi", request.TransactionType },
                                { "BA",BA },
                                { "Borc", borc },
                                { "Alacak", alacak },
                                { "DovizBorc", 0 },
                                { "DovizAlacak", 0 },
                                { "Aciklama", aciklama },
                                { "DovizID", null },
                                { "PlasiyerID", null },
                                { "KayitYapanKullanici", _UserName },
                                { "Tip", "CS" },
                                { "GrupKodu1ID", request.GroupCode1ID }
                            };

                            var softPro = await _StProRepo.ExecuteQueryAsync<decimal>
                                ("p_CekSenet_CariHareketiKaydet", spparamTransaction);

                            // A failed posting returns a failure, while the record and movement
                            // written above remain.
                            if (!softPro.IsSuccess)
                            {
                       
                                return Models.Response<CheckBillProcessResponse>.Fail([softPro.ErrorMessage]);
                            }
                        }
                        else
                        {
                            //cariye işlenmeyecekse varsa cari hareketini silince
                            await _BankRepo.DeleteCheckBillCustomerTransaction(savedIdcheckbill);
                        }
                        //Bitis
                        #endregion

                        return Models.Response<CheckBillProcessResponse>.SuccessResult(new CheckBillProcessResponse
                        {
                            CheckBillId = savedIdcheckbill,
                            Message = (riskUyari + " İşlem başarıyla kaydedildi.").Trim()
                        });

                    // Deletes by ID through p_CekSenetSil, recording the user name; all other
                    // request fields are ignored.
                    case RecordOperation.Sil:


                        var spparamDelete = new Dictionary<string, object>
                        {
                            { "ID", request.ID },
                            { "Kullanici", _UserName }
                        };

                        var resultDelete = await _StProRepo.ExecuteNonQueryAsync("p_CekSenetSil", spparamDelete);

                        // On success the reply echoes the requested ID, since the procedure
                        // returns no data.
                        if (resultDelete.IsSuccess)
                        {
                            return Models.Response<CheckBillProcessResponse>.SuccessResult(new CheckBillProcessResponse
                            {
                                CheckBillId = request.ID,
                                Message = "Kayıt Başarı İle Silindi"
                            });
                        }
                        else
                        {
                            return Models.Response<CheckBillProcessResponse>.Fail([resultDelete.ErrorMessage]);
                        }

                    // Vazgec writes nothing and just returns the request ID.
                    case RecordOperation.Vazgec:

                        return Models.Response<CheckBillProcessResponse>.SuccessResult(new CheckBillProcessResponse
                        {
                            CheckBillId = request.ID,
                            Message = "İşlem başarıyla vazgeçildi."
                        });

                    // Temizle, Yenile and any other operation also write nothing and report that
                    // no operation was chosen.
                    default:
                    
                        return Models.Response<CheckBillProcessResponse>.SuccessResult(new CheckBillProcessResponse
                        {
                            CheckBillId = request.ID,
                            Message = "İşlem seçilmedi"
                        });
                         

                }
            }
            catch (Exception ex)
            {
                // Permission, validation and risk exceptions end here too, so each becomes a Fail
                // response holding the exception message after a fixed prefix.
                return Models.Response<CheckBillProcessResponse>.Fail(["Beklenmedik bir hata oluştu: " + ex.Message]);
            }



        }
    }
}
