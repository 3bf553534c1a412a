/*
 * Saves, deletes or cancels a bank account movement through stored procedures. Both permission
 * flags must be set before the user name and branch are read from the HTTP context claims. Delete
 * refuses rows that belong to the transfer or invoice pages, then removes appointments linked by
 * the row's reference number. Save writes the bank movement, calls DeleteCaseTransaction with the
 * saved ID and KH, and for the Kasa type writes a cash movement in the opposite direction that
 * shares the same reference GUID. Every exception, including the permission ones, is returned as a
 * failed response with its message appended.
 */
using ZensaRo.Domain.Interfaces;
using ZensaRo.Domain.Repositories;
using ZensaRo.Application.Models;
using MediatR;
using ZensaRo.Application.Enums;
using Microsoft.AspNetCore.Http;
using ZensaRo.Application.Services;
using ZensaRo.Application.Exceptions;

namespace ZensaRo.Application.Features.Bank.BankTransactions;

public class BankTransactionsRequestHandler : IRequestHandler<BankTransactionsRequest, Response<BankTransactionsResponse>>
{
    private readonly IStoredProcedureRepository _storedProcedureRepository;
    private readonly IBankRepository _bankRepository;
    private readonly ICustomerRepository _customerRepository;
    private readonly IHttpContextAccessor _contextAccessor;
    private readonly UserPermissionService _permission;

    public BankTransactionsRequestHandler(
        IStoredProcedureRepository storedProcedureRepository,
        IBankRepository bankRepository,
        ICustomerRepository customerRepository,
        IHttpContextAccessor contextAccessor,
        UserPermissionService permission)
    {
        _storedProcedureRepository = storedProcedureRepository;
        _bankRepository = bankRepository;
        _customerRepository = customerRepository;
        _contextAccessor = contextAccessor;
        _permission = permission;
    }

    /// <summary>
    /// Banka hareketlerini kaydeder veya siler.
    /// 
    /// Bu endpoint, banka hesaplarındaki para hareketlerini (giriş/çıkış) yönetir.
    /// İşlem tipi "Kasa" ise banka hareketine bağlı kasa hareketini de kaydeder.
    /// </summary>
    public async Task<Response<BankTransactionsResponse>> Handle(BankTransactionsRequest request, CancellationToken cancellationToken)
    {
        try
        {
            // Both the general bank flag and the save flag are required even for delete and
            // cancel. The ForbiddenException is caught by the outer catch and returned as a failed
            // response.
            if (!_permission.UserPermissions.Banka)
                throw new ForbiddenException();

            if (!_permission.UserPermissions.BankaHareketiKaydet)
                throw new ForbiddenException();

            // The null-forgiving operator assumes an HTTP context exists. userName is recorded as
            // the creating or deleting user, and branchId goes only into the cash movement.
            var userName = _contextAccessor.HttpContext!.User.GetUserName();
            var userId = _contextAccessor.HttpContext!.User.GetUserIdValue();
            var fullName = _contextAccessor.HttpContext!.User.GetFullName();
            var branchId = _contextAccessor.HttpContext!.User.GetBranchId();

            switch (request.Operation)
            {
                case BankTransactionProcess.Sil:
                    // These checks run before any procedure call and depend on the client sending
                    // Type2.
                    if (request.Type2 == "HEV")
                        return Response<BankTransactionsResponse>.Fail("Banka Havale/EFT kayıtları sadece ilgili işlem sayfasından silinebilir.");
                    if (request.Type2 == "F")
                        return Response<BankTransactionsResponse>.Fail("Fatura/İrsaliye kayıtları sadece ilgili işlem sayfasından silinebilir.");

                    var deleteParams = new Dictionary<string, object>
                    {
                        { "ID", request.Id! },
                        { "SilenKullanici", userName! }
                    };

                    var response = await _storedProcedureRepository.ExecuteNonQueryAsync("p_BankaHareketiSil", deleteParams);

                    if (response.IsSuccess)
                    {
                        // After a successful delete, the row is fetched by ID to read its RefNo. A
                        // non-empty RefNo removes the appointments stored under that reference
                        // with type CS.
                        var bankTransaction = await _bankRepository.GetByBankTransactionIdAsync(request.Id!.Value);
                        if (!string.IsNullOrEmpty(bankTransaction.RefNo))
                        {
                            var deleteAppointmentParams = new Dictionary<string, object>
                            {
                                { "RefNo", bankTransaction.RefNo },
                                { "Tip", "CS" }
                            };
                            // The appointment delete's result is not checked, so the response
                            // reports success either way.
                            await _storedProcedureRepository.ExecuteNonQueryAsync("p_AppointmentsDelete", deleteAppointmentParams);
                        }

                        return Response<BankTransactionsResponse>.SuccessResult(new BankTransactionsResponse
                        {
                            IsSuccess = true,
                            TransactionId = request.Id,
                            Message = "Kayıt başarıyla silindi."
                        });
                    }

                    return Response<BankTransactionsResponse>.Fail(response.ErrorMessage)!;

                case BankTransactionProcess.Kaydet:
                    // Null and -1 both mean no account was chosen.
                    if (request.AccountId == -1 || request.AccountId == null)
                        return Response<BankTransactionsResponse>.Fail("Lütfen bir hesap seçiniz.");
                    // A null Amount makes this comparison false, so the request continues to the
                    // procedure.
                    if (request.Amount <= 0)
                        return Response<BankTransactionsResponse>.Fail("Tutar sıfır olamaz.");

                    if (request.TransactionType == "Kasa" && request.CashAccountId == null)
                        return Response<BankTransactionsResponse>.Fail("Kasa seçimi yapmadan kayıt işlemi yapamazsınız.");

                    // One GUID becomes the RefNo of both the bank row and the cash row, which
                    // links the two; the delete path later reads this same RefNo back.
                    var refGuid = Guid.NewGuid().ToString();

                    // A null Id is sent as DBNull. Tip BH and Tip2 H are fixed for this path, and
                    // the optional currency fields fall back to 0 or an empty string.
                    var parameters = new Dictionary<string, object>
                    {
                        { "ID", request.Id.HasValue ? request.Id.Value : DBNull.Value },
                        { "HesapID", request.AccountId! },
                        { "IslemTarihi", request.TransactionDate! },
                        { "BelgeNo", request.DocumentNumber! },
                        { "IslemTipi", request.TransactionType! },
                        { "GC", request.GC! },
                        { "Tutar", request.Amount! },
                        { "RaporKodu1ID", request.ReportCode1Id! },
                        { "Aciklama", request.Description! },
                        { "KayitYapanKullanici", userName! },
                        { "Tip", "BH" },
                        { "Tip2", "H" },
                        { "UstID", null! },
                        { "Dovizli", request.IsForeignCurrency! },
                        { "DovizTutar", request.CurrencyAmount ?? 0 },
                        { "DovizKod", request.CurrencyCode ?? string.Empty },
                        { "Kur", request.ExchangeRate ?? 0 },
                        { "RefNo", refGuid },
                        { "Guid", string.Empty },
                        { "AnaPara", request.PrincipalAmount! }
                    };

                    // The first scalar value returned is taken as the saved row ID.
                    var result = await _storedProcedureRepository.ExecuteScalarAsync<decimal>("p_BankaHareketiKaydet", parameters);

                    if (!result.IsSuccess)
                    {
                        return Response<BankTransactionsResponse>.Fail(result.ErrorMessage);
                    }

                    // If no value comes back, FirstOrDefault yields 0 and savedId becomes 0.
                    var savedId = Convert.ToInt32(result.Data.FirstOrDefault());
                    // KH is the same Tip that the cash movement below is written with, and this
                    // call runs before that movement is written.
                    await _customerRepository.DeleteCaseTransaction(savedId, "KH");

                    if (request.TransactionType == "Kasa")
                    {
                        // Repeats the earlier check, which already guarantees a cash account at
                        // this point.
                        if (request.CashAccountId == null)
                            return Response<BankTransactionsResponse>.Fail("Kasa seçimi yapmadan kayıt işlemi yapamazsınız.");

                        // HareketTipi mirrors GC: a bank inflow G becomes cash outflow C, and C or
                        // any other value, including null, becomes G. KasaHareketleriID -1 and
                        // RefNo tie this row to the bank row through UstID and the shared GUID.
                        var cashParams = new Dictionary<string, object>
                        {
                            { "KasaHareketleriID", -1 },
                            { "KasaID", request.CashAccountId! },
                            { "SubeID", branchId! },
                            { "IslemTarihi", request.TransactionDate! },
                            { "Aciklama", request.Description! },
                            { "BelgeNo", request.DocumentNumber! },
                            { "KayitYapanKullanici", userName! },
                            { "RaporKodu", request.ReportCode1Id! },
                            { "Tutar", request.Amount! },
                            { "Dovizli", request.IsForeignCurrency! },
                            { "DovizTutar", request.CurrencyAmount ?? 0m },
                            { "DovizKod", request.CurrencyCode ?? "" },
                            { "Kur", request.ExchangeRate ?? 0m },
                            { "HareketTipi", request.GC == "G" ? "C" : "G" },
                            { "Plasiyer", request.Salesperson! },
                            { "IslemTipi", request.TransactionType! },
                            { "UstID", savedId }, // kasa hareketinin "UstID" parametresi kaydedilen banka hareketi ID'si
                            { "GuidID", null! },
                            { "Tip", "KH" },
                            { "RefNo", refGuid }
                        };

                        // A failure here returns a failed response; the bank movement saved above
                        // is not removed by this code.
                        var cashResult = await _storedProcedureRepository.ExecuteScalarAsync<decimal>("p_KasaHareketiKaydet", cashParams);
                        if (!cashResult.IsSuccess)
                            return Response<BankTransactionsResponse>.Fail(cashResult.ErrorMessage);
                    }

                    return Response<BankTransactionsResponse>.SuccessResult(new BankTransactionsResponse
                    {
                        IsSuccess = true,
                        Message = "İşlem başarıyla kaydedildi.",
                        TransactionId = savedId
                    });

                // Cancel changes no data and always succeeds.
                case BankTransactionProcess.Vazgec:
                     return Response<BankTransactionsResponse>.SuccessResult(new BankTransactionsResponse
                     {
                         IsSuccess = true,
                         Message = "İşlem iptal edildi."
                     });

                // Any other operation value returns a failure without touching data.
                default:
                    return Response<BankTransactionsResponse>.Fail("Bilinmeyen işlem tipi.");
            }
        }
        catch (Exception ex)
        {
            // The exception message is appended to a fixed prefix and sent back as the failure
            // text.
            return Response<BankTransactionsResponse>.Fail("Beklenmedik bir hata oluştu: " + ex.Message);
        }
    }
}
