/*
 * Lists the electronic-transfer transactions of one account. After the general bank flag and the
 * transaction-view flag pass, it calls p_BankaHEVHareketleri with HesapID taken from the request.
 * It maps each row to BankHEVTransactionsDto and returns the list as a success. A denied flag, a
 * null result or a database error all end in the single catch as a Fail response.
 */
using ZensaRo.Application.Exceptions;
using ZensaRo.Application.Models;
using ZensaRo.Application.Models.Bank.Dtos;
using ZensaRo.Application.Services;
using ZensaRo.Domain.Interfaces;
using MediatR;

namespace ZensaRo.Application.Features.Bank.GetBankHEVTransactions;

public class GetBankHEVTransactionsRequestHandler : IRequestHandler<GetBankHEVTransactionsRequest, Response<GetBankHEVTransactionsResponse>>
{
    private readonly IStoredProcedureRepository _storedProcedureRepository;
    private readonly UserPermissionService _permission;

    public GetBankHEVTransactionsRequestHandler(IStoredProcedureRepository storedProcedureRepository, UserPermissionService permission)
    {
        _storedProcedureRepository = storedProcedureRepository;
        _permission = permission;
    }

    public async Task<Response<GetBankHEVTransactionsResponse>> Handle(GetBankHEVTransactionsRequest request, CancellationToken cancellationToken)
    {
        try
        {
            // Both flags must be true, and the first false one throws before any database call.
            if (!_permission.UserPermissions.Banka)
                throw new ForbiddenException();

            if (!_permission.UserPermissions.BankaHareketiGor)
                throw new ForbiddenException();

            // The procedure receives the key HesapID, not the property name AccountId.
            var parameters = new Dictionary<string, object?>
            {
                { "HesapID", request.AccountId }
            };

            var procedureResult = await _storedProcedureRepository.ExecuteQueryAsync<Models.Bank.Entity.BankaHEVHareketleri>(
                "p_BankaHEVHareketleri",
                parameters);

            // Rows are neither filtered nor sorted here, so the list keeps the procedure's order,
            // and zero rows give a success with an empty list. Unlike the single-transaction
            // mapping, GC goes to Direction. Banka2, Sube2 and IslemKodu fill the Counter fields.
            // ToList keeps the mapping inside the try.
            var result = procedureResult.Data.Select(x => new BankHEVTransactionsDto
            {
                Guid = x.Guid,
                AccountId = x.HesapID,
                AccountCode = x.HesapKodu,
                AccountName = x.HesapAdi,
                Branch = x.Sube,
                Bank = x.Banka,
                TransactionDate = x.IslemTarihi,
                DocumentNumber = x.BelgeNo,
                TransactionType = x.IslemTipi,
                Direction = x.GC,
                Amount = x.Tutar,
                TransactionFee = x.IslemMasrafi,
                ReportCode1 = x.RaporKodu1,
                Description = x.Aciklama,
                SecondaryDescription = x.Aciklama2,
                CounterBank = x.Banka2,
                CounterBranch = x.Sube2,
                CounterAccountCode = x.IslemKodu,
                CounterAccountNumber = x.IslemHesapNo,
                CounterIban = x.IslemIBAN,
                CreatedDate = x.KayitTarihi,
                CreatedBy = x.KayitYapanKullanici
            }).ToList();

            return Response<GetBankHEVTransactionsResponse>.SuccessResult(new GetBankHEVTransactionsResponse
            {
                Data = result
            });
        }
        catch (Exception ex)
        {
            return Response<GetBankHEVTransactionsResponse>.Fail("Beklenmedik bir hata oluştu: " + ex.Message);
        }
    }
}
