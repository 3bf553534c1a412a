/*
 * Saves one customer ledger movement and, unless the type is Devir or Evrak, a linked POS, card,
 * bank or cash movement, all inside ExecuteInTransactionAsync. Handle first checks the user's save
 * permission. Inside the transaction it then validates the customer and amount, stamps a fresh
 * reference number, and asks the database for a document number if none was given. It loads the
 * module's parameters and applies a risk-limit stop to debit entries. It then writes the ledger
 * row through p_CariHareketiKaydet, clears bank and cash rows tied to the returned id, writes the
 * channel row (plus an optional fee row for banks) with that id as parent, and finally updates
 * installments.
 */
using ZensaRo.Application.Enums;
using ZensaRo.Application.Exceptions;
using ZensaRo.Application.Models;
using ZensaRo.Application.Models.Parameter.Entity;
using ZensaRo.Application.Parameters;
using ZensaRo.Application.Models.Customer.Entity;
using ZensaRo.Application.Services;
using ZensaRo.Domain.Common;
using ZensaRo.Domain.Interfaces;
using ZensaRo.Domain.Repositories;
using MediatR;
using Microsoft.AspNetCore.Http;
using Microsoft.VisualBasic;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace ZensaRo.Application.Features.Customer.CustomerTransactionSave
{
    /// <summary>
    /// MediatR handler for CustomerTransactionSaveRequest; it holds no per-request state, so
    /// everything it computes lives in locals of Handle.
    /// </summary>
    public class CustomerTransactionSaveRequestHandler : IRequestHandler<CustomerTransactionSaveRequest, Models.Response<CustomerTransactionSaveResponse>>
    {
        /// <summary>
        /// Runs the stored procedures and the transaction wrapper; every write in Handle goes
        /// through it except the delete and installment calls.
        /// </summary>
        private readonly IStoredProcedureRepository _repository;
        /// <summary>
        /// Serves the customer lock, balance and risk-limit reads plus the cleanup and installment
        /// calls made around the ledger write.
        /// </summary>
        private readonly ICustomerRepository _customerRepository;
        /// <summary>
        /// Source of the current user's claims: the user name is the fallback recording user and
        /// the branch id is the fallback branch.
        /// </summary>
        private readonly IHttpContextAccessor _contextAccessor;
        /// <summary>
        /// Supplies the permission flag checked first in Handle.
        /// </summary>
        private readonly UserPermissionService _permission;

        public CustomerTransactionSaveRequestHandler(IStoredProcedureRepository repository, ICustomerRepository customerRepository, IHttpContextAccessor contextAccessor, UserPermissionService permission)
        {
            _repository = repository;
            _customerRepository = customerRepository;
            _contextAccessor = contextAccessor;
            _permission = permission;
        }
        /// <summary>
        /// Validation problems throw typed exceptions, while three paths return Fail instead: no
        /// generated document number, a failed ledger write, and a channel value no case handles.
        /// </summary>
        public async Task<Models.Response<CustomerTransactionSaveResponse>> Handle(CustomerTransactionSaveRequest request, CancellationToken cancellationToken)
        {

            // Checked before the transaction starts, so a user without the save right causes no
            // database work at all.
            if (!_permission.UserPermissions.CariHareketKaydet)
            {
                throw new ForbiddenException();
            }
            string _UserName = _contextAccessor.HttpContext.User.GetUserName();
            var _UserID = _contextAccessor.HttpContext.User.GetUserIdValue();
            string _FullName = _contextAccessor.HttpContext.User.GetFullName();
            // Fallback branch used wherever request.BranchId is null or -1, for the document
            // number, the ledger row and the cash row.
            string _branchId = _contextAccessor.HttpContext.User.GetBranchId();
            // Stays 0 unless the risk-stop branch below loads the customer's limit.
            decimal riskLimiti = 0;
            // Everything below runs inside ExecuteInTransactionAsync at ReadCommitted isolation
            // with the caller's cancellation token, and the Response it returns is the handler's
            // result.
            return await _repository.ExecuteInTransactionAsync(async tran =>
            {
                // -1 is treated as the 'no customer chosen' value and rejected with a message.
                if (request.SourceCustomerId != null && Convert.ToString(request.SourceCustomerId) == "-1")
                {
                    throw new PleaseEnterACustomerException("Lütfen cari giriniz.");
                }

                // Only the amount that will actually be booked is checked: ForeignAmount for
                // foreign-currency entries, Amount otherwise; negative values are not rejected
                // here.
                bool dovizli = request.IsForeignCurrency;
                if (dovizli)
                {
                    if (request.ForeignAmount == 0)
                    {
                        throw new TheExchangeRateCannotBeEnteredAsZeroException("Döviz tutarı sıfır girilemez.");

                    }
                }
                else
                {
                    if (request.Amount == 0)
                    {
                        throw new AmountCannotBeEnteredAsZeroException("Tutar sıfır girilemez.");
                    }
                }

                // Any row returned means the customer is blocked; an empty or null list lets the
                // save continue.
                List<Domain.Entities.Customer.Cariler> cariIslemBloke = await _customerRepository.CheckCustomerLockedAsync((int)request.SourceCustomerId);
                if (cariIslemBloke != null && cariIslemBloke.Count() > 0)
                {
                    throw new CustomerLockedException("Cari Kilitli! İşlem yapamazsınız.");

                }

                // A new GUID-based reference is generated on every save, edits included, and
                // written back to the request so the ledger row and every channel row carry the
                // same RefNo; the response returns it too.
                string _refNo = "CariHareket" + Convert.ToString(Guid.NewGuid());
                request.ReferenceNumber = _refNo;
                if (string.IsNullOrWhiteSpace(request.DocumentNumber))
                {
                    // Runs only when no document number was supplied: the procedure builds one
                    // from the date, the branch (the request value unless null or -1, else the
                    // claim) and the request user.
                    var result = await _repository.ExecuteScalarAsync<string>("p_CariHareketiBelgeNoUret", new Dictionary<string, object>
                        {
                            { "Tarih", request.TransactionDate },
                            { "SubeID", request.BranchId != null && request.BranchId != -1 ? (object)request.BranchId : _branchId },
                            { "IslemYapanKullanici", request.User }
                        });

                    // A failed call or a blank first value ends the save with a Fail response
                    // rather than an exception; no row has been written yet at this point.
                    if (!result.IsSuccess || string.IsNullOrWhiteSpace(result.Data.FirstOrDefault()))
                    {
                        return Response<CustomerTransactionSaveResponse>.Fail("Belge numarası üretilemedi.");
                    }

                    request.DocumentNumber = result.Data.First();
                }


                int cariID = (int)request.SourceCustomerId!;

                string _Modul = "CariHareket";

                Dictionary<string, object> _parameters = new Dictionary<string, object>()
                {
                    {"Modul",_Modul}
                };
                // Loads the parameter rows for module CariHareket; the loop copies the known names
                // into a CariParametreleri and ignores any other name.
                var response = await _repository.ExecuteQueryAsync<Parametre>("p_StokParametreleri", _parameters);
                CariParametreleri parametre = new CariParametreleri();
                foreach (var item in response.Data)
                {
                    if (item.ParametreAdi == "CariKodunuOtomatikVer")
                    {
                        // A null or empty value leaves the property at its default;
                        // Convert.ToBoolean accepts strings such as 'True' or 'False' and throws a
                        // FormatException on anything else.
                        if (item.Deger != null && item.Deger != "")
                        {
                            parametre.CariKodunuOtomatikVer = Convert.ToBoolean(item.Deger);
                        }
                    }
                    else if (item.ParametreAdi == "VarsayilanIslemTuru")
                    {
                        if (item.Deger != null && item.Deger != "")
                        {
                            parametre.VarsayilanIslemTuru = Convert.ToString(item.Deger);
                        }
                    }
                    else if (item.ParametreAdi == "DevirHareketindeDuzeltmeYapilsin")
                    {
                        if (item.Deger != null && item.Deger != "")
                        {
                            // Only 'E', in any case, counts as true; any other non-empty value
                            // sets false.
                            parametre.DevirHareketindeDuzeltmeYapilsin = String.Equals(item.Deger?.ToString(), "E", StringComparison.OrdinalIgnoreCase);
                        }
                    }
                    else if (item.ParametreAdi == "BA")
                    {
                        if (item.Deger != null && item.Deger != "")
                        {
                            parametre.BA = Convert.ToString(item.Deger);
                        }
                    }
                    else if (item.ParametreAdi == "RiskAsimindaDurdur")
                    {
                        // Unlike the flags above, an empty value here explicitly resets the flag
                        // to false, so a later empty row overrides an earlier true one with the
                        // same name.
                        if (item.Deger != null && item.Deger != "")
                        {
                            parametre.RiskAsimindaDurdur = Convert.ToBoolean(item.Deger);
                        }
                        else
                        {
                            parametre.RiskAsimindaDurdur = false;
                        }
                    }
                    else if (item.ParametreAdi == "RiskAsimindaUyar")
                    {
                        if (item.Deger != null && item.Deger != "")
                        {
                            parametre.RiskAsimindaUyar = Convert.ToBoolean(item.Deger);
                        }
                        else
                        {
                            parametre.RiskAsimindaUyar = false;
                        }
                    }
                }

                // The risk stop applies only to debit ('B') entries, and only when
                // RiskAsimindaDurdur is set.
                if (Convert.ToString(request.DebitCredit) == "B")
                {
                    decimal tutar = Convert.ToDecimal(request.Amount);
                    if (parametre.RiskAsimindaDurdur)
                    {
                        List<Domain.Entities.Customer.CariBakiye> customerbalance = await _customerRepository.GetCustomerBalanceIdAsync((int)request.SourceCustomerId!);
                        List<Domain.Entities.Customer.Cariler> cariler = await _customerRepository.GetByCarilerIdAsync((int)request.SourceCustomerId!);
                        // A customer with no balance row is treated as having a balance of 0.
                        var bakiye = (customerbalance.FirstOrDefault()?.Balance) ?? 0m;
                        riskLimiti = Convert.ToDecimal(cariler.FirstOrDefault().RiskLimiti);
                        // The projected balance adds only the change from FirstAmount. Example:
                        // balance 1,000, Amount 300, FirstAmount 100 and limit 1,150 give 1,000 +
                        // 200 = 1,200 > 1,150, so the save stops; with a limit of 1,200 it passes,
                        // since equality is allowed.
                        var toplam = bakiye + (tutar - request.FirstAmount);
                        if (toplam > riskLimiti)
                        {
                            // The limit is shown with two decimals through the N2 format.
                            throw new RiskLimitExceededException("Uyarı! Risk limiti aşımı(Limit:" + string.Format("{0:N2}", riskLimiti) + "). İşleminiz durduruldu.");
                        }

                    }
                }

                // Core columns of the ledger row; ID -1 is passed through as the 'new record'
                // value, and SubeID falls back to the claim branch.
                Dictionary<string, object> _values = new()
                {
                    { "CariHareketleriID", request.ID ==-1 ?-1: request.ID},
                    { "SubeID", request.BranchId != null && request.BranchId != -1 ? (object)request.BranchId : _branchId},
                    { "CariID", request.SourceCustomerId },
                    { "Tarih", request.TransactionDate },
                    { "VadeTarihi", request.DueDate },
                    { "FisNo", request.DocumentNumber }
                };
                // The default movement type is the enum name; the listed members are replaced with
                // their spaced, accented display text.
                string IslemTipi = request.TransactionType.ToString();
                if (request.TransactionType.ToString() == CustomerTransactionType.FaturaKapali.ToString())
                {
                    IslemTipi = "Fatura Kapali";
                }
                else if (request.TransactionType.ToString() == CustomerTransactionType.KendiCekim.ToString())
                {
                    IslemTipi = "Kendi Çekim";
                }
                else if (request.TransactionType.ToString() == CustomerTransactionType.KendiSenedim.ToString())
                {
                    IslemTipi = "Kendi Senedim";
                }
                else if (request.TransactionType.ToString() == CustomerTransactionType.KrediKartı.ToString())
                {
                    IslemTipi = "Kredi Kartı";
                }
                else if (request.TransactionType.ToString() == CustomerTransactionType.MusteriCeki.ToString())
                {
                    IslemTipi = "Müşteri Çeki";
                }
                else if (request.TransactionType.ToString() == CustomerTransactionType.MusteriSenedi.ToString())
                {
                    IslemTipi = "Müşteri Senedi";
                }
                else if (request.TransactionType.ToString() == CustomerTransactionType.ServisFisi.ToString())
                {
                    IslemTipi = "Servis Fişi";
                }

                // Devir ve Evrak işlemleri tek bir CH hareketi olarak kalır; kanal tarafına ilave hareket yazılmaz.
                bool isStandaloneCustomerTransaction =
                    request.TransactionType == CustomerTransactionType.Devir ||
                    request.TransactionType == CustomerTransactionType.Evrak;

                // For every other type the channel decides the label, so KendiCekim sent through
                // Bank is saved as 'Banka'; a channel not listed keeps the type label.
                if (!isStandaloneCustomerTransaction)
                {
                    IslemTipi = request.ChannelType switch
                    {
                        CustomerTransactionChannelType.Pos => "Pos",
                        CustomerTransactionChannelType.CreditCard => "Kredi Kartı",
                        CustomerTransactionChannelType.Bank => "Banka",
                        CustomerTransactionChannelType.Case => "Kasa",
                        _ => IslemTipi
                    };
                }
                _values.Add("HareketTipi", IslemTipi);
                _values.Add("BA", request.DebitCredit);
                // The amount lands in one column chosen by DebitCredit: 'B' fills Borc and 'A'
                // fills Alacak, while any other value leaves both at 0 and still saves BA as
                // given.
                _values.Add("Borc", request.DebitCredit == "B" ? request.Amount : 0);
                _values.Add("Alacak", request.DebitCredit == "A" ? request.Amount : 0);
                // The foreign columns mirror the same B/A split with ForeignAmount and are zero
                // when the entry is not in foreign currency.
                if (request.IsForeignCurrency)
                {
                    _values.Add("DovizBorc", request.DebitCredit == "B" ? request.ForeignAmount : 0);
                    _values.Add("DovizAlacak", request.DebitCredit == "A" ? request.ForeignAmount : 0);
                }
                else
                {
                    _values.Add("DovizBorc", 0);
                    _values.Add("DovizAlacak", 0);
                }
                _values.Add("Kur", request.ExchangeRate);
                // POS entries put the POS info in front of the description; other channels use the
                // description or an empty string.
                _values.Add("Aciklama", request.ChannelType==CustomerTransactionChannelType.Pos? request.PosInfo+" - "+request.Description:(request.Description ?? ""));
                _values.Add("DovizID", request.CurrencyID);
                // -1 stands for 'not selected' and is stored as null; the report code below
                // follows the same rule.
                _values.Add("PlasiyerID", request.SalesmanId != -1 ? request.SalesmanId : null);
                _values.Add("KayitYapanKullanici", string.IsNullOrEmpty(request.User) ? _UserName : request.User);
                // The ledger row has no parent itself; it becomes the UstID parent of the channel
                // rows written later.
                _values.Add("UstID", null);
                _values.Add("GuidID", null);
                _values.Add("Baglanti", request.Connection ?? string.Empty);
                _values.Add("RefNo", request.ReferenceNumber ?? string.Empty);
                _values.Add("Tip", "CH");
                _values.Add("GrupKodu1ID", request.ReportCode1Id != -1 ? request.ReportCode1Id : null);
                _values.Add("DovizHareketineIsle", request.IsForeignCurrency);
                _values.Add("FaturaGrupKodu", request.InvoiceGroupCode);
                _values.Add("FaturaGrupKod", request.InvoiceGroupName);
                _values.Add("TaksitIadeCariHareketleri", string.Empty);

                int firstResultId = 0;
                // ID -1 inserts a new row and reads the procedure's scalar as decimal; any other
                // ID updates and reads it as int. Either way firstResultId becomes the parent id
                // for the channel rows and the id returned to the caller.
                if (request.ID == -1)
                {
                    var insertResult = await _repository.ExecuteScalarAsync<decimal>("p_CariHareketiKaydet", _values);
                    if (!insertResult.IsSuccess)
                    {
                        return Response<CustomerTransactionSaveResponse>.Fail("1. cari hareket kaydedilemedi: " + insertResult.ErrorMessage);
                    }
                    decimal firstResultD = insertResult.Data.FirstOrDefault();
                    firstResultId = Convert.ToInt32(firstResultD);
                }
                else
                {
                    var insertResult = await _repository.ExecuteScalarAsync<int>("p_CariHareketiKaydet", _values);
                    if (!insertResult.IsSuccess)
                    {
                        return Response<CustomerTransactionSaveResponse>.Fail("1. cari hareket kaydedilemedi: " + insertResult.ErrorMessage);
                    }
                    int firstResult = insertResult.Data.FirstOrDefault();
                    firstResultId = Convert.ToInt32(firstResult);
                }
                // Runs for both inserts and updates, before any channel row is written, clearing
                // bank rows and 'CH' cash rows tied to this ledger id; the channel rows are then
                // written afresh.
                await _customerRepository.DeleteBankTransaction(firstResultId);
                await _customerRepository.DeleteCaseTransaction(firstResultId, "CH");

                // Devir and Evrak end here with only the ledger row.
                if (!isStandaloneCustomerTransaction)
                {
                    switch (request.ChannelType)
                    {
                        case CustomerTransactionChannelType.Pos:
                        case CustomerTransactionChannelType.CreditCard:
                            // POS and card need a positive account id, whereas the bank case below
                            // only requires a non-null one.
                            if (request.AccountId == null || request.AccountId <= 0)
                            {
                                throw new NoActionCanBeTakenWithoutMakingASelectionException(request.ChannelType.ToString() + " seçimi yapmadan kayıt yapılamaz.");
                            }
                            // The card or POS row takes Amount only, with no foreign-currency
                            // fields, and uses request.ID, or -1 when it is null, as its own ID.
                            Dictionary<string, object> costAccountTransValuesCash = new()
                            {
                                { "@ID", request.ID ?? -1 },
                                { "@HesapID", request.AccountId},
                                { "@IslemTarihi", request.TransactionDate},
                                { "@BelgeNo", request.DocumentNumber},
                                { "@IslemTipi", request.ChannelType==CustomerTransactionChannelType.Pos ? "Pos":"Kredi Kartı"},
                                { "@GC", request.ChannelType==CustomerTransactionChannelType.Pos ? 'G':'C' },
                                { "@Tutar", request.Amount },
                                { "@RaporKodu1ID", DBNull.Value },
                                { "@Aciklama", (request.CustomerName??String.Empty)+" - "+(request.Description??string.Empty)},
                                { "@KayitYapanKullanici", string.IsNullOrEmpty(request.User) ? _UserName : request.User },
                                { "@UstID", firstResultId},
                                { "@RefNo", request.ReferenceNumber ?? string.Empty}
                            };
                            // Failures after the ledger write throw GlobalException instead of
                            // returning Fail.
                            var bankResult = await _repository.ExecuteNonQueryAsync("p_BankaHareketiKaydet_Cari", costAccountTransValuesCash);
                            if (!bankResult.IsSuccess)
                            {
                                throw new GlobalException("Banka hareketi kaydedilemedi: " + bankResult.ErrorMessage);
                            }
                            break;
                        case CustomerTransactionChannelType.Bank:
                            if (request.AccountId == null)
                            {
                                throw new NoActionCanBeTakenWithoutMakingASelectionException(request.ChannelType.ToString() + " seçimi yapmadan kayıt yapılamaz.");
                            }
                            Dictionary<string, object> costAccountTransValuesBank = new()
                            {
                                { "@ID", firstResultId},
                                { "@HesapID", request.AccountId },
                                { "@IslemTarihi", request.TransactionDate },
                                { "@BelgeNo", request.DocumentNumber },
                                { "@IslemTipi",request.ChannelType.ToString() },
                                { "@GC", request.DebitCredit=="B"?'C':'G' },
                                { "@Tutar", request.Amount },
                                { "@RaporKodu1ID", DBNull.Value },
                                { "@Aciklama", request.Description },
                                { "@KayitYapanKullanici", "" },
                                { "@UstID", firstResultId},
                                { "@Dovizli", request.IsForeignCurrency },
                                { "@DovizTutar", request.IsForeignCurrency?request.ForeignAmount:0 },
                                { "@DovizKod", request.IsForeignCurrency?request.CurrencyCode:"" },
                                { "@Kur", request.IsForeignCurrency?request.ExchangeRate:0 },
                                { "@RefNo", request.ReferenceNumber },
                                { "@Baglanti", request.Connection ??string.Empty},
                            };
                            var bankMovementResult = await _repository.ExecuteScalarAsync<decimal>("p_CariBankaHareketiKaydet", costAccountTransValuesBank);
                            if (!bankMovementResult.IsSuccess)
                            {
                                throw new GlobalException("Banka hareketi kaydedilemedi: " + bankMovementResult.ErrorMessage);
                            }
                            decimal feeAmount = request.FeeAmount;
                            // A positive fee adds a second bank row of type Masraf, always 'C' and
                            // in local currency, under the same parent and RefNo; a zero or
                            // negative fee adds nothing.
                            if (feeAmount > 0)
                            {
                                Dictionary<string, object> costAccountTransValuesFee = new()
                                {
                                    { "@ID", firstResultId},
                                    { "@HesapID", request.AccountId },
                                    { "@IslemTarihi", request.TransactionDate },
                                    { "@BelgeNo", request.DocumentNumber },
                                    { "@IslemTipi", "Masraf" },
                                    { "@GC", "C" },
                                    { "@Tutar", feeAmount },
                                    { "@RaporKodu1ID", request.ReportCode1Id.HasValue ? (object)request.ReportCode1Id.Value : DBNull.Value },
                                    { "@Aciklama", request.DocumentNumber+" | "+request.Description+" | İşlem Ücreti" },
                                    { "@KayitYapanKullanici", "" },
                                    { "@RefNo", request.ReferenceNumber },
                                    { "@UstID", firstResultId},
                                    { "@Dovizli", false },
                                    { "@DovizTutar", 0 },
                                    { "@DovizKod", "" },
                                    { "@Kur", 0 }
                                };
                                var feeMovementResult = await _repository.ExecuteScalarAsync<decimal>("p_CariBankaHareketiKaydet", costAccountTransValuesFee);
                                if (!feeMovementResult.IsSuccess)
                                {
                                    throw new GlobalException("Masraf hareketi kaydedilemedi: " + feeMovementResult.ErrorMessage);
                                }
                            }

                            break;
                        case CustomerTransactionChannelType.Case:
                            if (request.CashRegisterId == null)
                            {
                                throw new NoActionCanBeTakenWithoutMakingASelectionException(request.ChannelType.ToString() + " seçimi yapmadan kayıt yapılamaz.");
                            }
                            // Unlike the bank branch, the cash row passes the foreign fields
                            // unconditionally and uses DebitCredit itself as the movement
                            // direction.
                            Dictionary<string, object> cashMovementValues = new()
                            {
                                { "KasaHareketleriID", firstResultId },
                                { "KasaID", request.CashRegisterId },
                                { "SubeID", request.BranchId != null && request.BranchId != -1 ? (object)request.BranchId : _branchId },
                                { "IslemTarihi", request.TransactionDate },
                                { "Aciklama", request.Description },
                                { "BelgeNo", request.DocumentNumber },
                                { "KayitYapanKullanici", string.IsNullOrEmpty(request.User) ? _UserName : request.User },
                                { "RaporKodu", request.ReportCode1Id },
                                { "Tutar", request.Amount },
                                { "Dovizli", request.IsForeignCurrency },
                                { "DovizTutar", request.ForeignAmount },
                                { "DovizKod", request.CurrencyCode },
                                { "Kur", request.ExchangeRate },
                                { "HareketTipi", request.DebitCredit },
                                { "Plasiyer", request.SalesmanId },
                                { "IslemTipi", request.TransactionType.ToString() },
                                { "UstID", firstResultId },
                                { "GuidID", null },
                                { "Tip", "CH" },
                                { "RefNo", request.ReferenceNumber}
                            };
                            var cashMovementResult = await _repository.ExecuteScalarAsync<decimal>("p_KasaHareketiKaydet_Cari", cashMovementValues);
                            if (!cashMovementResult.IsSuccess)
                            {
                                throw new GlobalException("Kasa hareketi kaydedilemedi: " + cashMovementResult.ErrorMessage);
                            }
                            break;
                        // Reached for a channel value that no case handles; it returns Fail after
                        // the ledger row has already been written in this transaction.
                        default:
                            return Response<CustomerTransactionSaveResponse>.Fail("Geçersiz işlem türü.");
                    }
                }

                // Called last, once all rows exist, with an empty second argument.
                await _customerRepository.UpdateCustomerInstallments(firstResultId, "");

                // The response carries the ledger id and the shared RefNo.
                return Response<CustomerTransactionSaveResponse>.SuccessResult(
                    new CustomerTransactionSaveResponse
                    {
                        IsSuccess = true,
                        Message = "Başarıyla İşlemler Tamamlandı",
                        TransactionId = firstResultId,
                        RefNo = request.ReferenceNumber
                    }
                );
            }, TransactionIsolationLevel.ReadCommitted, cancellationToken);

        }
    }
}
