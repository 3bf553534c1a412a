/*
 * Saves one cash-register movement through the p_KasaHareketiKaydet procedure. When the movement
 * is bank-paid, it also rebuilds the linked bank movement through p_KasaBankaHareketiKaydet.
 * Handle checks two permission flags and reads the user name and branch from the request's claims.
 * It then runs every database step inside one ReadCommitted transaction given by
 * ExecuteInTransactionAsync. The cash row is saved first because its returned id is both the key
 * for deleting the old bank row and the RefNo of the new one. A failed cash save ends the lambda
 * with a Fail response carrying the procedure's error message; a failed bank save throws, so the
 * cash row and the bank delete are rolled back.
 */
using ZensaRo.Application.Services;
using ZensaRo.Domain.Repositories;
using ZensaRo.Domain.Interfaces;
using ZensaRo.Domain.Common;
using ZensaRo.Application.Models;
using ZensaRo.Application.Exceptions;
using MediatR;
using Microsoft.AspNetCore.Http;
using System.Collections.Generic;

namespace ZensaRo.Application.Features.Case.CreateCaseTransaction;

public class CreateCaseTransactionHandler : IRequestHandler<CreateCaseTransactionRequest, Response<CreateCaseTransactionResponse>>
{

    private IStoredProcedureRepository _storedProcRepository;
    private IHttpContextAccessor _httpContextAccessor;
    private UserPermissionService _permission;
    private IBankRepository _bankRepository;

    public CreateCaseTransactionHandler(IStoredProcedureRepository repository, IHttpContextAccessor contextAccessor, UserPermissionService permission, IBankRepository bankRepository)
    {
        _storedProcRepository = repository;
        _httpContextAccessor = contextAccessor;
        _permission = permission;
        _bankRepository = bankRepository;
    }

    public async Task<Response<CreateCaseTransactionResponse>> Handle(CreateCaseTransactionRequest request, CancellationToken cancellationToken)
    {
        // Both the general cash permission and the save-movement permission are required; if
        // either is missing the request stops before any claim is read or database call is made.
        if (!_permission.UserPermissions.Kasa) throw new ForbiddenException();
        if (!_permission.UserPermissions.KasaHareketiKaydet) throw new ForbiddenException();
        // Claims are read once, outside the transaction; a missing username or branchId claim
        // yields null, which is passed straight to the procedure.
        var _UserName = _httpContextAccessor.HttpContext.User.GetUserName();
        var _UserId = _httpContextAccessor.HttpContext.User.GetUserIdValue();
        var _UserFullName = _httpContextAccessor.HttpContext.User.GetFullName();
        var _branchId = _httpContextAccessor.HttpContext.User.GetBranchId();

        // Transaction içinde tüm işlemleri yap

        return await _storedProcRepository.ExecuteInTransactionAsync(async (tran) =>
        {
            // -1 marks a new movement; any other id is sent as the row to update.
            var isNew = request.CashTransactionId == -1;
            // A fresh GUID is generated on every call, for updates as well, and returned to the
            // caller as RefNo.
            var refNo = Guid.NewGuid().ToString();

            // Optional values fall back to DBNull.Value so the procedure receives SQL NULL.
            // IslemTipi defaults to Kasa, Tip defaults to KH, and a missing date becomes the
            // server's local current time.
            var parameters = new Dictionary<string, object>
            {
                { "KasaHareketleriID", request.CashTransactionId},
                { "SubeID", _branchId},
                { "KasaID", request.CashRegisterId},
                { "IslemTarihi", request.TransactionDate ?? DateTime.Now},
                { "Aciklama", request.Description ?? (object)DBNull.Value},
                { "BelgeNo", request.DocumentNo ?? (object)DBNull.Value},
                { "KayitYapanKullanici", _UserName},
                { "RaporKodu", request.ReportCode ?? (object)DBNull.Value},
                { "Tutar", request.Amount},
                { "Dovizli", request.IsForeignCurrency},
                { "DovizTutar", request.ForeignAmount},
                { "DovizKod", request.CurrencyCode ?? (object)DBNull.Value},
                { "Kur", request.ExchangeRate},
                { "HareketTipi", request.TransactionType},
                { "Plasiyer", request.Salesperson ?? (object)DBNull.Value},
                { "IslemTipi", request.OperationType ?? "Kasa"},
                { "UstID", request.ParentId ?? (object)DBNull.Value},
                { "GuidID", request.GuidId ?? null},
                { "Tip", request.TypeCode ?? "KH"},
                { "RefNo", refNo},
                { "Baglanti", DBNull.Value}
            };
            var id = 0;
            // For a new row the procedure's scalar is read as decimal, for an update as int; both
            // branches take the first value in Data and convert it to the int id.
            if (request.CashTransactionId == -1)
            {
                var response = await _storedProcRepository.ExecuteScalarAsync<decimal>("p_KasaHareketiKaydet", parameters);

                if (!response.IsSuccess)
                    return Response<CreateCaseTransactionResponse>.Fail(new[] { string.Concat("kasa hareket girişi kaydı başarısız: ", response.ErrorMessage) });

                var data = response.Data.First();
                id = Convert.ToInt32(data);
            }
            else
            {
                var response = await _storedProcRepository.ExecuteScalarAsync<int>("p_KasaHareketiKaydet", parameters);

                if (!response.IsSuccess)
                    return Response<CreateCaseTransactionResponse>.Fail(new[] { string.Concat("kasa hareket girişi kaydı başarısız: ", response.ErrorMessage) });

                var data = response.Data.First();
                id = Convert.ToInt32(data);
            }


            // Banka hareketi kaydett
            if (id != 0)
            {
                var idInt = Convert.ToInt32(id);
                // Only bank-paid movements touch bank data; every other operation type goes
                // straight to the success result.
                if (request.OperationType == "Banka")
                {
                    // The bank movement linked to this cash id with type KH is deleted first, so
                    // the bank side is always recreated rather than edited in place.
                    await _bankRepository.BankTransactionDelete(idInt, "KH");
                    // GC takes the opposite direction: a cash 'G' becomes a bank 'C', and any
                    // other type becomes 'G'. A movement that is not foreign-currency sends an
                    // empty currency and zero amounts. RefNo carries the cash id so the two rows
                    // stay linked.
                    var bankParameters = new Dictionary<string, object>
                {
                    { "ID", isNew ? - 1 : idInt},
                    { "HesapID", request.BankId},
                    { "IslemTarihi", request.TransactionDate ?? DateTime.Now},
                    { "BelgeNo", request.DocumentNo ?? (object)DBNull.Value},
                    { "IslemTipi", "Kasa"},
                    { "GC", request.TransactionType == 'G' ?'C': 'G'},
                    { "Tutar", request.Amount},
                    { "Dovizli", request.IsForeignCurrency},
                    { "DovizID", request.IsForeignCurrency ? request.CurrencyCode : ""},
                    { "DovizTutar", request.IsForeignCurrency ? request.ForeignAmount : 0},
                    { "Kur", request.IsForeignCurrency ? request.ExchangeRate : 0},
                    { "RaporKodu1ID", request.ReportCode ?? (object)DBNull.Value},
                    { "Aciklama", request.Description ?? (object)DBNull.Value},
                    { "KayitYapanKullanici", _UserName},
                    { "RefNo", idInt}

                };

                    // A failed bank save throws, so the cash movement already written in the
                    // same transaction is rolled back with it.
                    var bankResponse = await _storedProcRepository.ExecuteScalarAsync<decimal>("p_KasaBankaHareketiKaydet", bankParameters);
                    if (!bankResponse.IsSuccess)
                        throw new GlobalException(string.Concat("Banka hareket girişi kaydı başarısız: ", bankResponse.ErrorMessage));
                }
            }


            // Id is the cash movement's id and RefNo is the GUID made for this call.
            return Response<CreateCaseTransactionResponse>.SuccessResult(new CreateCaseTransactionResponse
            {
                Id = id,
                RefNo = refNo
            });

        }, TransactionIsolationLevel.ReadCommitted, cancellationToken);
    }
}
