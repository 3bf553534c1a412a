/*
 * Records one status change of a cheque or note. It checks two permissions and the input,
 * generates a payroll number when none is given, reads the document's amount, and then branches on
 * DocumentStatus. Each branch first saves a transaction row through p_CekSenetIslemKaydet and
 * turns the returned scalar into an id. That id is passed as UstID to the ledger procedure the
 * branch then calls for a customer, cash register or bank account. The response carries the saved
 * row's id; any exception, including those thrown here for permissions and input, ends as a failed
 * response.
 */
using ZensaRo.Application.Exceptions;
using ZensaRo.Application.Extensions;
using ZensaRo.Application.Models;
using ZensaRo.Application.Services;
using ZensaRo.Domain.Entities.Case;
using ZensaRo.Domain.Interfaces;
using ZensaRo.Domain.Repositories;
using MediatR;
using Microsoft.AspNetCore.Http;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace ZensaRo.Application.Features.Bank.CheckNoteTransactions;

/// <summary>
/// MediatR routes each CheckNoteTransactionsRequest here; the fields are set only in the
/// constructor, so the handler carries nothing from one request to the next.
/// </summary>
public class CheckNoteTransactionsRequestHandler : IRequestHandler<CheckNoteTransactionsRequest, Models.Response<CheckNoteTransactionsResponse>>
{
    /// <summary>
    /// Runs the named stored procedures with dictionary parameters; every write in Handle goes
    /// through it.
    /// </summary>
    private IStoredProcedureRepository _storedProcedureRepository;
    /// <summary>
    /// Gives access to the current HTTP user, from whose claims the user name and branch are read.
    /// </summary>
    private IHttpContextAccessor _contextAccessor;
    /// <summary>
    /// Exposes UserPermissions; both CekSenet and BankaTanimlamaKaydet must be true for any request
    /// to proceed.
    /// </summary>
    private UserPermissionService _permission;
    /// <summary>
    /// Supplies the document amount, the document's earlier transactions for Portföy and its owner
    /// record for İade.
    /// </summary>
    private IBankRepository _bankRepository;

    public CheckNoteTransactionsRequestHandler(IStoredProcedureRepository storedProcedureRepository, IHttpContextAccessor contextAccessor, UserPermissionService permission, IBankRepository bankRepository)
    {
        this._storedProcedureRepository = storedProcedureRepository;
        this._contextAccessor = contextAccessor;
        this._permission = permission;
        this._bankRepository = bankRepository;
    }
    /// <summary>
    /// Never lets an exception escape: early Fail returns cover an empty payroll-number result, a
    /// missing cash register, a missing bank and a failed ledger movement save, and the catch turns
    /// every other failure into a Fail result.
    /// </summary>
    public async Task<Models.Response<CheckNoteTransactionsResponse>> Handle(CheckNoteTransactionsRequest request, CancellationToken cancellationToken)
    {
        // Everything below sits inside this try, so the ForbiddenException and GlobalException
        // thrown for rights and input also become a Fail result with the generic prefix rather
        // than reaching any outer handler.
        try
        {
            // Both flags are required; failing either throws before the user's claims are read or
            // any procedure is called.
            if (!_permission.UserPermissions.CekSenet)
            {
                throw new ForbiddenException();
            }
            if (!_permission.UserPermissions.BankaTanimlamaKaydet)
            {
                throw new ForbiddenException();
            }

            // A missing HttpContext throws here and is reported by the catch. The user name is
            // written as the recording user on every row, and the branch id goes to customer and
            // cash-register movements.
            var _UserName = _contextAccessor.HttpContext.User.GetUserName();
            var _userID = _contextAccessor.HttpContext.User.GetUserIdValue();
            var _FullName = _contextAccessor.HttpContext.User.GetFullName();
            var _branchId = _contextAccessor.HttpContext.User.GetBranchId();

            // Only negative customer ids are rejected, so zero passes. A value Convert cannot turn
            // into an int throws, and the catch reports it.
            if (Convert.ToInt32(request.CustomerId) < 0)
            {
                throw new GlobalException("Cari seçmelisiniz. \n Lütfen cari rehberinden bir cari seçiniz.");
            }

            // The status picks the branch below. A value matching none of the five cases passes
            // this check, skips every write and still returns success with transaction id -1.
            if (string.IsNullOrEmpty(request.DocumentStatus))
            {
                throw new GlobalException("Lütfen bir 'Evrak Durumu' seçiniz.");
            }


            // A blank or whitespace-only payroll number is replaced by one that
            // p_CekSenetBordroNoOlustur generates for the transaction type. A null PayrollNumber
            // throws on Trim and ends in the catch.
            if (request.PayrollNumber.Trim().Length == 0)
            {
                var pram = new Dictionary<string, object>
                {
                    ["Tip"] = request.TransactionType
                };

                var queryPayrollNumber = await _storedProcedureRepository.ExecuteQueryAsync<string>("p_CekSenetBordroNoOlustur", pram);

                // An empty result stops the request with a Fail response before anything is
                // written.
                if (queryPayrollNumber?.Data == null || !queryPayrollNumber.Data.Any())
                {
                    return Models.Response<CheckNoteTransactionsResponse>.Fail("Göndermiş olduğunuz filtrelere göre kayıt bulunamamaktadır.");

                }

                // Only the first returned value is used; it becomes the BordroNo, FisNo or BelgeNo
                // on every row written below.
                var payRollNumber = queryPayrollNumber.Data.FirstOrDefault();
                request.PayrollNumber = Convert.ToString(payRollNumber);

            }

            // Stays -1 unless a branch saves a transaction row. So -1 in the response means
            // nothing was recorded, as with an unknown status or a Portföy request whose last
            // status is none of Ciro, Kasa or Banka.
            int ceksenetIslemID = -1;
            // Read once, before branching, and used as the debit, credit or Tutar of every ledger
            // movement. CheckNoteID must be set, because Value on an empty nullable throws.
            var tutar = await _bankRepository.CheckNoteAmount(request.CheckNoteID!.Value);

            switch (request.DocumentStatus)
            {
                // Endorsement to a customer: the customer must exist before anything is written,
                // and the ledger entry is a debit of the full amount on that customer.
                case "Ciro":
                    var paramCariGet = new Dictionary<string, object>
                    {
                        ["ID"] = request.CustomerId
                    };
                    var queryCariGet = await _storedProcedureRepository.ExecuteQueryAsync<Models.Customer.Entity.CarilerV2>("p_CariGetirID", paramCariGet);
                    // A missing customer throws NoCustomerFoundException, which the catch converts
                    // to a failed response like any other exception.
                    if (queryCariGet == null || queryCariGet.Data == null || !queryCariGet.Data.Any())
                    {
                        throw new NoCustomerFoundException("Göndermiş olduğunuz filtrelere göre cari kayıt bulunamamaktadır.");
                    }

                    // IslemID holds the target of the move: the customer here, and the cash
                    // register or bank in later branches. A null request ID is sent as DBNull so
                    // the procedure receives a database null.
                    var paramCekSenetIslem = new Dictionary<string, object>

                    {
                        ["ID"] = request.ID == null ? DBNull.Value : request.ID
                        ,
                        ["CekSenetID"] = request.CheckNoteID,
                        ["EvrakDurumu"] = request.DocumentStatus,
                        ["IslemID"] = request.CustomerId,
                        ["IslemTarihi"] = request.Date,
                        ["BordroNo"] = request.PayrollNumber,
                        ["Aciklama"] = request.Description,
                        ["Kullanici"] = _UserName,
                        ["Baglanti"] = null,
                        ["UstID"] = null,
                    };
                    // The procedure yields a decimal. FirstOrDefault gives 0 when nothing comes
                    // back, and Convert.ToInt32 rounds a fraction to the nearest integer, with
                    // halves going to the even neighbour; 12.5 becomes 12 and 13.5 becomes 14.
                    var queryCekSenetIslem = (await _storedProcedureRepository.ExecuteScalarAsync<decimal>("p_CekSenetIslemKaydet", paramCekSenetIslem)).Data.FirstOrDefault();
                    ceksenetIslemID = Convert.ToInt32(queryCekSenetIslem);
                    // UstID links this customer movement to the transaction row, so the row must
                    // be saved first. BA B with Borc equal to the amount and Alacak 0 makes it a
                    // debit on the customer.
                    var paramCariHareketi = new Dictionary<string, object>
                    {
                        ["CariHareketleriID"] = request.ID == -1 ? -1 : request.ID,
                        ["SubeID"] = _branchId,
                        ["CariID"] = request.CustomerId,
                        ["Tarih"] = request.Date,
                        ["VadeTarihi"] = request.DueDate,
                        ["FisNo"] = request.PayrollNumber,
                        ["HareketTipi"] = request.TransactionType.ToString(),
                        ["BA"] = "B",
                        ["Borc"] = tutar,
                        ["Alacak"] = 0,
                        ["DovizBorc"] = 0,
                        ["DovizAlacak"] = 0,
                        ["Kur"] = 0,
                        ["Aciklama"] = request.Description,
                        ["DovizID"] = "",
                        ["PlasiyerID"] = null,
                        ["KayitYapanKullanici"] = _UserName,
                        ["UstID"] = ceksenetIslemID,
                        ["GuidID"] = null,
                        ["Baglanti"] = null,
                        ["RefNo"] = null,
                        ["Tip"] = "CS",
                        ["GrupKodu1ID"] = null,
                        ["DovizHareketineIsle"] = false,
                        ["FaturaGrupKodu"] = null,
                        ["FaturaGrupKod"] = null,
                        ["TaksitIadeCariHareketleri"] = string.Empty
                    };
                    var queryCariHaraket = await _storedProcedureRepository.ExecuteScalarAsync<decimal>("p_CariHareketiKaydet", paramCariHareketi);
                    if (!queryCariHaraket.IsSuccess)
                        return Models.Response<CheckNoteTransactionsResponse>.Fail(queryCariHaraket.ErrorMessage);
                    break;
                // Moving the document to a cash register needs CaseID; without it the request
                // fails before any row is written.
                case "Kasa":
                    if (request.CaseID == null)
                    {
                        return Models.Response<CheckNoteTransactionsResponse>.Fail("Kasa seçimi yapmadan kayıt işlemi yapamazsınız.");
                    }

                    // Same transaction row as in Ciro, except that IslemID is the chosen cash
                    // register.
                    var paramCekSenetIslem1 = new Dictionary<string, object>
                     {
                         ["ID"] = request.ID == null ? DBNull.Value : request.ID,
                         ["CekSenetID"] = request.CheckNoteID,
                         ["EvrakDurumu"] = request.DocumentStatus,
                         ["IslemID"] = request.CaseID,
                         ["IslemTarihi"] = request.Date,
                         ["BordroNo"] = request.PayrollNumber,
                         ["Aciklama"] = request.Description,
                         ["Kullanici"] = _UserName,
                         ["Baglanti"] = null,
                         ["UstID"] = null,
                     };

                    var queryCekSenetIslem1 = (await _storedProcedureRepository.ExecuteScalarAsync<decimal>("p_CekSenetIslemKaydet", paramCekSenetIslem1)).Data.FirstOrDefault();
                    ceksenetIslemID = Convert.ToInt32(queryCekSenetIslem1);
                    // A TransactionType starting with Müşteri gives movement type G and anything
                    // else gives C. The bank branch repeats the same rule, and the portfolio
                    // branches reverse it.
                    var transactionType = "";
                    if (request.TransactionType.StartsWith("Müşteri"))
                    {
                        transactionType = "G";
                    }
                    else
                    {
                        transactionType = "C";
                    }
                    // KasaHareketleriID is always -1 here, whatever request.ID holds, so each call
                    // posts a new cash movement. RefNo carries the document status.
                    var paramKasaHareketi = new Dictionary<string, object>
                    {
                        ["KasaHareketleriID"] = -1,
                        ["KasaID"] = request.CaseID,
                        ["SubeID"] = _branchId,
                        ["IslemTarihi"] = request.Date,
                        ["Aciklama"] = request.Description,
                        ["BelgeNo"] = request.PayrollNumber,
                        ["KayitYapanKullanici"] = _UserName,
                        ["RaporKodu"] = null,
                        ["Tutar"] = tutar,
                        ["Dovizli"] = false,
                        ["DovizTutar"] = 0,
                        ["DovizKod"] = "",
                        ["Kur"] = 0,
                        ["HareketTipi"] = transactionType,
                        ["Plasiyer"] = null,
                        ["IslemTipi"] = "Çek",
                        ["UstID"] = ceksenetIslemID,
                        ["GuidID"] = null,
                        ["Tip"] = "CS",
                        ["RefNo"] = request.DocumentStatus
                    };
                    var queryKasaHareketi = await _storedProcedureRepository.ExecuteScalarAsync<decimal>("p_KasaHareketiKaydet", paramKasaHareketi);
                    if (!queryKasaHareketi.IsSuccess)
                        return Models.Response<CheckNoteTransactionsResponse>.Fail(queryKasaHareketi.ErrorMessage);
                    break;
                // BankID is required because it serves both as IslemID on the transaction row and
                // as HesapID on the bank movement.
                case "Banka":
                    if (request.BankID == null)
                    {
                        return Models.Response<CheckNoteTransactionsResponse>.Fail("Lütfen bir 'Banka' seçiniz.");
                    }

                    var paramCekSenetIslem2 = new Dictionary<string, object>
                    {
                        ["ID"] = request.ID == null ? DBNull.Value : request.ID,
                        ["CekSenetID"] = request.CheckNoteID,
                        ["EvrakDurumu"] = request.DocumentStatus,
                        ["IslemID"] = request.BankID,
                        ["IslemTarihi"] = request.Date,
                        ["BordroNo"] = request.PayrollNumber,
                        ["Aciklama"] = request.Description,
                        ["Kullanici"] = _UserName,
                        ["Baglanti"] = null,
                        ["UstID"] = null,
                    };
                    var queryCekSenetIslem2 = (await _storedProcedureRepository.ExecuteScalarAsync<decimal>("p_CekSenetIslemKaydet", paramCekSenetIslem2)).Data.FirstOrDefault();
                    ceksenetIslemID = Convert.ToInt32(queryCekSenetIslem2);
                    var transactionType2 = "";
                    if (request.TransactionType.StartsWith("Müşteri"))
                    {
                        transactionType2 = "G";
                    }
                    else
                    {
                        transactionType2 = "C";
                    }
                    // Unlike the cash movement, the bank movement passes request.ID (or DBNull) as
                    // its own ID. IslemTipi carries the raw TransactionType, while GC carries the
                    // G or C code.
                    var paramBankaHareketi = new Dictionary<string, object>
                    {
                        ["ID"] = request.ID == null ? DBNull.Value : request.ID,
                        ["HesapID"] = request.BankID,
                        ["IslemTarihi"] = request.Date,
                        ["BelgeNo"] = request.PayrollNumber,
                        ["IslemTipi"] = request.TransactionType,
                        ["GC"] = transactionType2,
                        ["Tutar"] = tutar,
                        ["RaporKodu1ID"] = null,
                        ["Aciklama"] = request.Description,
                        ["KayitYapanKullanici"] = _UserName,
                        ["Tip"] = "BH",
                        ["Tip2"] = "H",
                        ["UstID"] = ceksenetIslemID,
                        ["Dovizli"] = false,
                        ["DovizTutar"] = 0,
                        ["DovizKod"] = string.Empty,
                        ["Kur"] = 0,
                        ["RefNo"] = string.Empty,
                        ["Guid"] = string.Empty,
                        ["AnaPara"] = 0
                    };
                    var queryBankaHareketi = await _storedProcedureRepository.ExecuteScalarAsync<decimal>("p_BankaHareketiKaydet", paramBankaHareketi);
                    if (!queryBankaHareketi.IsSuccess)
                        return Models.Response<CheckNoteTransactionsResponse>.Fail(queryBankaHareketi.ErrorMessage);
                    break;
                // Returning the document to the portfolio reverses its last move. The latest
                // earlier transaction decides which ledger gets the entry, and its IslemID names
                // the customer, register or bank.
                case "Portföy":
                    string sonIslem = "";
                    int sonISlemID = -1;
                    // Only the first returned transaction is read, so the order of the result
                    // decides which move is reversed. An empty list makes FirstOrDefault return
                    // null, the property access throws, and the catch reports it.
                    var cekSenetIslemler = await _bankRepository.GetByCheckNoteTransactionAsync(request.CheckNoteID!.Value);
                    if (cekSenetIslemler != null)
                    {
                        sonIslem = cekSenetIslemler.FirstOrDefault().EvrakDurumu;
                        sonISlemID = cekSenetIslemler.FirstOrDefault().IslemID ?? -1;
                    }
                    // A last status other than Ciro, Kasa or Banka matches no case, so nothing is
                    // written and the transaction id stays -1.
                    switch (sonIslem)
                    {
                        // The customer entry here is a credit: BA A with Alacak equal to the
                        // amount, posted to the customer taken from the last transaction.
                        case "Ciro":
                            var paramCekSenetIslemP = new Dictionary<string, object>
                            {
                                ["ID"] = request.ID == null ? DBNull.Value : request.ID,
                                ["CekSenetID"] = request.CheckNoteID,
                                ["EvrakDurumu"] = request.DocumentStatus,
                                ["IslemID"] = sonISlemID,
                                ["IslemTarihi"] = request.Date,
                                ["BordroNo"] = request.PayrollNumber,
                                ["Aciklama"] = request.Description,
                                ["Kullanici"] = _UserName,
                                ["Baglanti"] = null,
                                ["UstID"] = null,
                            };
                            var queryCekSenetIslemP = (await _storedProcedureRepository.ExecuteScalarAsync<decimal>("p_CekSenetIslemKaydet", paramCekSenetIslemP)).Data.FirstOrDefault();
                            ceksenetIslemID = Convert.ToInt32(queryCekSenetIslemP);
                            var paramCariHareketiP = new Dictionary<string, object>
                            {
                                ["CariHareketleriID"] = request.ID == -1 ? -1 : request.ID,
                                ["SubeID"] = _branchId,
                                ["CariID"] = sonISlemID,
                                ["Tarih"] = request.Date,
                                ["VadeTarihi"] = request.DueDate,
                                ["FisNo"] = request.PayrollNumber,
                                ["HareketTipi"] = request.TransactionType.ToString(),
                                ["BA"] = "A",
                                ["Borc"] = 0,
                                ["Alacak"] = tutar,
                                ["DovizBorc"] = 0,
                                ["DovizAlacak"] = 0,
                                ["Kur"] = 0,
                                ["Aciklama"] = request.Description,
                                ["DovizID"] = "",
                                ["PlasiyerID"] = null,
                                ["KayitYapanKullanici"] = _UserName,
                                ["UstID"] = ceksenetIslemID,
                                ["GuidID"] = null,
                                ["Baglanti"] = null,
                                ["RefNo"] = null,
                                ["Tip"] = "CS",
                                ["GrupKodu1ID"] = null,
                                ["DovizHareketineIsle"] = false,
                                ["FaturaGrupKodu"] = null,
                                ["FaturaGrupKod"] = null,
                                ["TaksitIadeCariHareketleri"] = string.Empty
                            };
                            var queryCariHaraketP = await _storedProcedureRepository.ExecuteScalarAsync<decimal>("p_CariHareketiKaydet", paramCariHareketiP);
                            if (!queryCariHaraketP.IsSuccess)
                                return Models.Response<CheckNoteTransactionsResponse>.Fail(queryCariHaraketP.ErrorMessage);
                            break;
                        // The transaction row and the cash movement both use the register
                        // taken from the last transaction, which must be known.
                        case "Kasa":
                            if (sonISlemID == -1)
                            {
                                return Models.Response<CheckNoteTransactionsResponse>.Fail("Kasa seçimi yapmadan kayıt işlemi yapamazsınız.");
                            }

                            var paramCekSenetIslem1P = new Dictionary<string, object>
                             {
                                 ["ID"] = request.ID == null ? DBNull.Value : request.ID,
                                 ["CekSenetID"] = request.CheckNoteID,
                                 ["EvrakDurumu"] = request.DocumentStatus,
                                 ["IslemID"] = sonISlemID,
                                 ["IslemTarihi"] = request.Date,
                                 ["BordroNo"] = request.PayrollNumber,
                                 ["Aciklama"] = request.Description,
                                 ["Kullanici"] = _UserName,
                                 ["Baglanti"] = null,
                                 ["UstID"] = null,
                             };

                            var queryCekSenetIslem1P = (await _storedProcedureRepository.ExecuteScalarAsync<decimal>("p_CekSenetIslemKaydet", paramCekSenetIslem1P)).Data.FirstOrDefault();
                            ceksenetIslemID = Convert.ToInt32(queryCekSenetIslem1P);
                            var transactionTypeP = "";
                            if (request.TransactionType.StartsWith("Müşteri"))
                            {
                                transactionTypeP = "C";
                            }
                            else
                            {
                                transactionTypeP = "G";
                            }
                            var paramKasaHareketiP = new Dictionary<string, object>
                            {
                                ["KasaHareketleriID"] = -1,
                                ["KasaID"] = sonISlemID,
                                ["SubeID"] = _branchId,
                                ["IslemTarihi"] = request.Date,
                                ["Aciklama"] = request.Description,
                                ["BelgeNo"] = request.PayrollNumber,
                                ["KayitYapanKullanici"] = _UserName,
                                ["RaporKodu"] = null,
                                ["Tutar"] = tutar,
                                ["Dovizli"] = false,
                                ["DovizTutar"] = 0,
                                ["DovizKod"] = "",
                                ["Kur"] = 0,
                                ["HareketTipi"] = transactionTypeP,
                                ["Plasiyer"] = null,
                                ["IslemTipi"] = "Çek",
                                ["UstID"] = ceksenetIslemID,
                                ["GuidID"] = null,
                                ["Tip"] = "CS",
                                ["RefNo"] = request.DocumentStatus
                            };
                            var queryKasaHareketiP = await _storedProcedureRepository.ExecuteScalarAsync<decimal>("p_KasaHareketiKaydet", paramKasaHareketiP);
                            if (!queryKasaHareketiP.IsSuccess)
                                return Models.Response<CheckNoteTransactionsResponse>.Fail(queryKasaHareketiP.ErrorMessage);
                            break;
                        // No BankID check is made, because the transaction row and the bank
                        // movement both use the account taken from the last transaction.
                        case "Banka":
                            var paramSenetIslem2 = new Dictionary<string, object>
                            {
                                ["ID"] = request.ID == null ? DBNull.Value : request.ID,
                                ["CekSenetID"] = request.CheckNoteID,
                                ["EvrakDurumu"] = request.DocumentStatus,
                                ["IslemID"] = sonISlemID,
                                ["IslemTarihi"] = request.Date,
                                ["BordroNo"] = request.PayrollNumber,
                                ["Aciklama"] = request.Description,
                                ["Kullanici"] = _UserName,
                                ["Baglanti"] = null,
                                ["UstID"] = null,
                            };
                            var queryCekSenetIslem2P = (await _storedProcedureRepository.ExecuteScalarAsync<decimal>("p_CekSenetIslemKaydet", paramSenetIslem2)).Data.FirstOrDefault();
                            ceksenetIslemID = Convert.ToInt32(queryCekSenetIslem2P);
                            var transactionType2P = "";
                            if (request.TransactionType.StartsWith("Müşteri"))
                            {
                                transactionType2P = "C";
                            }
                            else
                            {
                                transactionType2P = "G";
                            }
                            var paramBankaHareketiP = new Dictionary<string, object>
                            {
                                ["ID"] = request.ID == null ? DBNull.Value : request.ID,
                                ["HesapID"] = sonISlemID,
                                ["IslemTarihi"] = request.Date,
                                ["BelgeNo"] = request.PayrollNumber,
                                ["IslemTipi"] = request.TransactionType,
                                ["GC"] = transactionType2P,
                                ["Tutar"] = tutar,
                                ["RaporKodu1ID"] = null,
                                ["Aciklama"] = request.Description,
                                ["KayitYapanKullanici"] = _UserName,
                                ["Tip"] = "BH",
                                ["Tip2"] = "H",
                                ["UstID"] = ceksenetIslemID,
                                ["Dovizli"] = false,
                                ["DovizTutar"] = 0,
                                ["DovizKod"] = string.Empty,
                                ["Kur"] = 0,
                                ["RefNo"] = string.Empty,
                                ["Guid"] = string.Empty,
                                ["AnaPara"] = 0
                            };
                            var queryBankaHareketiP = await _storedProcedureRepository.ExecuteScalarAsync<decimal>("p_BankaHareketiKaydet", paramBankaHareketiP);
                            if (!queryBankaHareketiP.IsSuccess)
                                return Models.Response<CheckNoteTransactionsResponse>.Fail(queryBankaHareketiP.ErrorMessage);
                            break;
                    }
                    break;
                // Handing the document back to its owner. The owner is the CariId of the first
                // record returned for the document, or -1 when that CariId or the whole result is
                // null.
                case "İade":
                    var getCheckNote = await _bankRepository.GetByCheckNoteAsync(request.CheckNoteID!.Value);
                    var cariID = -1;
                    if (getCheckNote != null)
                    {
                        // An empty list makes FirstOrDefault return null and the property access
                        // throw; the catch reports it.
                        cariID = getCheckNote.FirstOrDefault().CariId ?? -1;
                    }

                    var paramCekSenetIslem3 = new Dictionary<string, object>
                    {
                        ["ID"] = request.ID == null ? DBNull.Value : request.ID,
                        ["CekSenetID"] = request.CheckNoteID,
                        ["EvrakDurumu"] = request.DocumentStatus,
                        ["IslemID"] = cariID,
                        ["IslemTarihi"] = request.Date,
                        ["BordroNo"] = request.PayrollNumber,
                        ["Aciklama"] = request.Description,
                        ["Kullanici"] = _UserName,
                        ["Baglanti"] = null,
                        ["UstID"] = null,
                    };
                    var queryCekSenetIslem3 = (await _storedProcedureRepository.ExecuteScalarAsync<decimal>("p_CekSenetIslemKaydet", paramCekSenetIslem3)).Data.FirstOrDefault();
                    ceksenetIslemID = Convert.ToInt32(queryCekSenetIslem3);
                    // The entry is built without BA, Borc or Alacak; the prefix check below adds
                    // them. Aciklama joins type, İadesi, payroll number and description: type T,
                    // payroll 42 and description D give "T İadesi 42  D", with two spaces before
                    // the description.
                    var paramCariHareketi3 = new Dictionary<string, object>
                    {
                        ["CariHareketleriID"] = request.ID == -1 ? -1 : request.ID,
                        ["SubeID"] = _branchId,
                        ["CariID"] = cariID,
                        ["Tarih"] = request.Date,
                        ["VadeTarihi"] = request.DueDate,
                        ["FisNo"] = request.PayrollNumber,
                        ["HareketTipi"] = request.TransactionType.ToString(),
                        ["DovizBorc"] = 0,
                        ["DovizAlacak"] = 0,
                        ["Kur"] = 0,
                        ["Aciklama"] = request.TransactionType.ToString() + " İadesi " + request.PayrollNumber + "  " + request.Description,
                        ["DovizID"] = "",
                        ["PlasiyerID"] = null,
                        ["KayitYapanKullanici"] = _UserName,
                        ["UstID"] = ceksenetIslemID,
                        ["GuidID"] = null,
                        ["Baglanti"] = null,
                        ["RefNo"] = null,
                        ["Tip"] = "CS",
                        ["GrupKodu1ID"] = null,
                        ["DovizHareketineIsle"] = false,
                        ["FaturaGrupKodu"] = null,
                        ["FaturaGrupKod"] = null,
                        ["TaksitIadeCariHareketleri"] = string.Empty
                    };

                    // Müşteri gives a debit of the amount on the owner and Kendi gives a credit.
                    // Any other prefix posts the movement with no BA, Borc or Alacak entry at all.
                    if (request.TransactionType.StartsWith("Müşteri"))
                    {
                        paramCariHareketi3["HareketTipi"] = request.TransactionType.ToString();
                        paramCariHareketi3["BA"] = "B";
                        paramCariHareketi3["Borc"] = tutar;
                        paramCariHareketi3["Alacak"] = 0;
                        paramCariHareketi3["Aciklama"] = request.TransactionType.ToString() + " İadesi " + request.PayrollNumber + "  " + request.Description;
                    }
                    else if (request.TransactionType.StartsWith("Kendi"))
                    {
                        paramCariHareketi3["HareketTipi"] = request.TransactionType.ToString();
                        paramCariHareketi3["BA"] = "A";
                        paramCariHareketi3["Borc"] = 0;
                        paramCariHareketi3["Alacak"] = tutar;
                        paramCariHareketi3["Aciklama"] = request.TransactionType.ToString() + " İadesi " + request.PayrollNumber + "  " + request.Description;
                    }
                    var queryCariHaraket3 = await _storedProcedureRepository.ExecuteScalarAsync<decimal>("p_CariHareketiKaydet", paramCariHareketi3);
                    if (!queryCariHaraket3.IsSuccess)
                        return Models.Response<CheckNoteTransactionsResponse>.Fail(queryCariHaraket3.ErrorMessage);
                    break;
            }

            // Reached only when no branch returned early. TransactionId is the saved row's id or
            // -1, and IsSuccess is true even when no status case matched.
            var response = new CheckNoteTransactionsResponse
            {
                TransactionId = ceksenetIslemID,
                IsSuccess = true,
                Message = "Kayıt Başarı İle kaydedildi"
            };

            return Models.Response<CheckNoteTransactionsResponse>.SuccessResult(response);
        }
        catch (Exception ex)
        {
            // The prefix is added to every exception's message, including the permission and input
            // messages thrown above.
            return Models.Response<CheckNoteTransactionsResponse>.Fail($"Beklenmedik bir hata oluştu: {ex.Message}");
        }
    }

}
