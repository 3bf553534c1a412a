/*
 * Looks up a single bank transaction. It first checks three permission flags, and all of them must
 * be true. It then calls the p_BankaHareketiGetir procedure with the request's ID, turns each
 * returned row into a BankTransactionDto and wraps the list in a success response. Every exception
 * lands in the single catch and becomes a failure response, including the permission and not-found
 * exceptions thrown here, so no exception leaves Handle.
 */
using ZensaRo.Application.Exceptions;
using ZensaRo.Application.Models;
using ZensaRo.Application.Models.Bank.Dtos;
using ZensaRo.Application.Services;
using ZensaRo.Domain.Interfaces;
using MediatR;

namespace ZensaRo.Application.Features.Bank.GetBankTransaction;

public class GetBankTransactionRequestHandler : IRequestHandler<GetBankTransactionRequest, Response<GetBankTransactionResponse>>
{
    /// <summary>
    /// Only read from, through one procedure call per request, after the permission checks pass.
    /// </summary>
    private readonly IStoredProcedureRepository _storedProcedureRepository;
    /// <summary>
    /// Supplies the UserPermissions flags checked at the start of Handle.
    /// </summary>
    private readonly UserPermissionService _permission;

    public GetBankTransactionRequestHandler(IStoredProcedureRepository storedProcedureRepository, UserPermissionService permission)
    {
        _storedProcedureRepository = storedProcedureRepository;
        _permission = permission;
    }

    public async Task<Response<GetBankTransactionResponse>> Handle(GetBankTransactionRequest request, CancellationToken cancellationToken)
    {
        try
        {
            // The first false flag stops the method before the procedure runs. Its
            // ForbiddenException is turned into a Fail response by the catch below.
            if (!_permission.UserPermissions.Banka)
                throw new ForbiddenException();

            if (!_permission.UserPermissions.BankaHareketi)
                throw new ForbiddenException();

            if (!_permission.UserPermissions.BankaHareketiGor)
                throw new ForbiddenException();

            // The key ID is the name the procedure receives, so it must match the procedure's
            // parameter rather than the request property.
            var parameters = new Dictionary<string, object?>
            {
                { "ID", request.ID }
            };

            var procedureResult = await _storedProcedureRepository.ExecuteQueryAsync<Models.Bank.Entity.BankaHareketleri>(
                "p_BankaHareketiGetir",
                parameters);

            // A null result, null Data and zero rows are all treated the same way. For example, an
            // ID that matches nothing returns zero rows and ends up here.
            if (procedureResult is null || procedureResult.Data is null || !procedureResult.Data.Any())
            {
                // The catch below handles this like any other exception. The caller gets a Fail
                // response carrying the fixed prefix and this exception's message, not a separate
                // not-found status.
                throw new BankTransactionNotFoundException("Banka hareketi bulunamadı.");
            }

            // Copies each column one to one, with x.GC becoming CreditDebit and x.Tip2 becoming
            // SubType. ToList runs the mapping inside the try, so an error while reading a row is
            // also caught. Every row is kept, so two matching rows give two items.
            var result = procedureResult.Data.Select(x => new BankTransactionDto
            {
                ID = x.ID,
                AccountId = x.HesapID,
                Type = x.Tip,
                SubType = x.Tip2,
                TransactionDate = x.IslemTarihi,
                DocumentNumber = x.BelgeNo,
                TransactionType = x.IslemTipi,
                CreditDebit = x.GC,
                Amount = x.Tutar,
                TransactionFee = x.IslemMasrafi,
                ReportCode1Id = x.RaporKodu1ID,
                Description = x.Aciklama,
                TransactionId = x.IslemID,
                TransactionAccountNumber = x.IslemHesapNo,
                TransactionIban = x.IslemIBAN,
                RecordDate = x.KayitTarihi,
                CreatedBy = x.KayitYapanKullanici,
                UpdatedAt = x.DuzenlemeTarihi,
                UpdatedBy = x.DuzenlemeYapanKullanici,
                IsDeleted = x.Silindi,
                DeletedAt = x.SilinenTarih,
                DeletedBy = x.SilenKullanici,
                Guid = x.Guid,
                ReferenceNumber = x.RefNo,
                ParentId = x.UstID,
                ExchangeRate = x.Kur,
                CurrencyId = x.DovizID,
                IsForeignCurrency = x.Dovizli,
                ForeignCurrencyAmount = x.DovizTutar,
                SecondaryAmount = x.Tutar2,
                ExtraStatus = x.EkDurum,
                PrincipalAmount = x.AnaPara,
                Connection = x.Baglanti,
                ReportCode1 = x.RaporKodu1,
                CurrencyCode = x.DovizKod,
            }).ToList();

            return Response<GetBankTransactionResponse>.SuccessResult(new GetBankTransactionResponse
            {
                Data = result
            });

        }
        catch (Exception ex)
        {
            // A denied permission and a database error come back in the same Fail shape and differ
            // only in message text.
            return Response<GetBankTransactionResponse>.Fail("Beklenmedik bir hata oluştu: " + ex.Message);
        }
    }
}
