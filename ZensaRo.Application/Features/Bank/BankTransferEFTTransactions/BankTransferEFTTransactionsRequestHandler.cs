/*
 * Saves, deletes or cancels a bank transfer or EFT entry through stored procedures, after checking
 * the bank flag and the transfer permission flag. Save calls p_BankaHEVKaydet once for the
 * transfer. When the fee is above zero, it calls the same procedure a second time for a separate
 * outgoing Masraf row that shares the request's GUID. Delete passes the ID and the deleting user
 * to p_BankaHEVSil, and cancel changes no data. Every exception, including the permission ones, is
 * returned as a failed response carrying its message.
 */
using MediatR;
using Microsoft.AspNetCore.Http;
using ZensaRo.Domain.Interfaces;
using ZensaRo.Application.Models;
using ZensaRo.Application.Enums;
using ZensaRo.Application.Services;
using ZensaRo.Application.Exceptions;

namespace ZensaRo.Application.Features.Bank.BankTransferEFTTransactions;

public class BankTransferEFTTransactionsRequestHandler : IRequestHandler<BankTransferEFTTransactionsRequest, Response<BankTransferEFTTransactionsResponse>>
{
    private readonly IStoredProcedureRepository _storedProcedureRepository;
    private readonly IHttpContextAccessor _contextAccessor;
    private readonly UserPermissionService _permission;

    public BankTransferEFTTransactionsRequestHandler(
        IStoredProcedureRepository storedProcedureRepository,
        IHttpContextAccessor contextAccessor,
        UserPermissionService permission)
    {
        _storedProcedureRepository = storedProcedureRepository;
        _contextAccessor = contextAccessor;
        _permission = permission;
    }

    public async Task<Response<BankTransferEFTTransactionsResponse>> Handle(BankTransferEFTTransactionsRequest request, CancellationToken cancellationToken)
    {
        try
        {
            // Both flags are required for every operation, including delete and cancel.
            if (!_permission.UserPermissions.Banka)
                throw new ForbiddenException();

            if (!_permission.UserPermissions.BankaHavaleEftKaydet)
                throw new ForbiddenException();

            // userName is the only claim value that reaches the procedures below.
            var userName = _contextAccessor.HttpContext!.User.GetUserName();
            var userId = _contextAccessor.HttpContext!.User.GetUserIdValue();
            var fullName = _contextAccessor.HttpContext!.User.GetFullName();
            var branchId = _contextAccessor.HttpContext!.User.GetBranchId();
            // One GUID per request is sent as Guid with both the transfer row and its fee row,
            // which groups them.
            var uniqueGuid = Guid.NewGuid().ToString();

            switch (request.Operation)
            {
                // YeniKaydet and Kaydet share one path and send the same parameters.
                case BankTransactionOperationType.YeniKaydet:
                case BankTransactionOperationType.Kaydet:
                    // The values go to the procedure as given, with no account or amount checks in
                    // this method; a null Id becomes DBNull.
                    var parameters = new Dictionary<string, object>
                    {
                        { "ID", request.Id.HasValue ? request.Id.Value : DBNull.Value },
                        { "HesapID", request.AccountId! },
                        { "IslemTarihi", request.TransactionDate! },
                        { "BelgeNo", request.DocumentNumber! },
                        { "IslemTipi", request.TransactionType! },
                        { "GC", request.GC! },
                        { "Tutar", request.Amount! },
                        { "IslemMasrafi", request.TransactionFee! },
                        { "RaporKodu1ID", request.ReportCode1Id! },
                        { "Aciklama", request.Description! },
                        { "IslemID", request.CounterpartyAccountId! },
                        { "IslemHesapNo", request.CounterpartyAccountNumber! },
                        { "IslemIBAN", request.CounterpartyIban! },
                        { "KayitYapanKullanici", userName! },
                        { "Guid", uniqueGuid }
                    };

                    // The first scalar value returned is read as the transfer row ID.
                    var result = await _storedProcedureRepository.ExecuteScalarAsync<decimal>("p_BankaHEVKaydet", parameters);

                   

                    // The fee row is written only after the transfer succeeds and only for a fee
                    // above zero. For example, a fee of 5.00 on a 1000.00 transfer produces a
                    // second row with Tutar 5.00, GC C and IslemMasrafi 0.
                    if (result.IsSuccess && request.TransactionFee != null)
                    {
                        if(request.TransactionFee.Value > 0)
                        {
                            // ID is always DBNull here, even when the request updates an existing
                            // transfer. IslemMasrafi 0 stops the fee row from carrying a fee of
                            // its own.
                            var parametersFee = new Dictionary<string, object>
                            {
                                { "ID", DBNull.Value },
                                { "HesapID", request.AccountId! },
                                { "IslemTarihi", request.TransactionDate! },
                                { "BelgeNo", request.DocumentNumber! },
                                { "IslemTipi", "Masraf" },
                                { "GC", "C" },
                                { "Tutar", request.TransactionFee! },
                                { "IslemMasrafi", 0 },
                                { "RaporKodu1ID", request.ReportCode1Id! },
                                { "Aciklama", "İşlem Masrafı" },
                                { "IslemID", request.CounterpartyAccountId! },
                                { "IslemHesapNo", request.CounterpartyAccountNumber! },
                                { "IslemIBAN", request.CounterpartyIban! },
                                { "KayitYapanKullanici", userName! },
                                { "Guid", uniqueGuid }
                            };
                            var feeResult = await _storedProcedureRepository.ExecuteScalarAsync<decimal>("p_BankaHEVKaydet", parametersFee);
                            // A fee failure returns a failed response; the transfer row from the
                            // first call is not removed by this code.
                            if (!feeResult.IsSuccess)
                                return Response<BankTransferEFTTransactionsResponse>.Fail(feeResult.ErrorMessage);
                        }
                    }

                    // The ID returned is the transfer row's, never the fee row's.
                    if (result.IsSuccess)
                    {
                            // If no value comes back, FirstOrDefault yields 0 and savedId becomes
                            // 0.
                            var savedId = Convert.ToInt32(result.Data.FirstOrDefault());


                        return Response<BankTransferEFTTransactionsResponse>.SuccessResult(new BankTransferEFTTransactionsResponse
                        {
                            IsSuccess = true,
                            Message = "İşlem başarıyla kaydedildi.",
                            TransactionId = savedId
                        });
                    }

                    return Response<BankTransferEFTTransactionsResponse>.Fail(result.ErrorMessage);

                // Unlike the bank movement delete, there is no Type2 check and no appointment
                // cleanup here, and the response carries no TransactionId.
                case BankTransactionOperationType.Sil:
                    var deleteParams = new Dictionary<string, object>
                    {
                        { "ID", request.Id! },
                        { "SilenKullanici", userName! }
                    };

                    var deleteResult = await _storedProcedureRepository.ExecuteNonQueryAsync("p_BankaHEVSil", deleteParams);

                    if (deleteResult.IsSuccess)
                    {
                        return Response<BankTransferEFTTransactionsResponse>.SuccessResult(new BankTransferEFTTransactionsResponse
                        {
                            IsSuccess = true,
                            Message = "Kayıt başarıyla silindi."
                        });
                    }

                    return Response<BankTransferEFTTransactionsResponse>.Fail(deleteResult.ErrorMessage);

                // Cancel changes no data and always succeeds.
                case BankTransactionOperationType.Vazgec:
                    return Response<BankTransferEFTTransactionsResponse>.SuccessResult(new BankTransferEFTTransactionsResponse
                    {
                        IsSuccess = true,
                        Message = "İşlem iptal edildi."
                    });

                // Any other operation value returns a failure without touching data.
                default:
                    return Response<BankTransferEFTTransactionsResponse>.Fail("Bilinmeyen işlem tipi.");
            }
        }
        catch (Exception ex)
        {
            // The message of any exception, including ForbiddenException, is appended to a fixed
            // prefix.
            return Response<BankTransferEFTTransactionsResponse>.Fail("Beklenmedik bir hata oluştu: " + ex.Message);
        }
    }
}
