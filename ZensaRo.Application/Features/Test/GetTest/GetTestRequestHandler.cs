/*
 * Runs four parameterless stored procedures one after another, for salesmen, currencies, full bank
 * accounts and banks, and maps each row set onto a list of English-named DTOs. The caller gets a
 * success response whose payload is Status set to true. Any exception from a query or a mapping is
 * caught and returned as a failure response carrying the exception message.
 */
using ZensaRo.Application.Models;
using ZensaRo.Application.Models.Bank.Dtos;
using ZensaRo.Application.Models.Bank.Entity;
using ZensaRo.Application.Models.Currency.Dtos;
using ZensaRo.Application.Models.Currency.Entity;
using ZensaRo.Application.Models.Salesman.Dtos;
using ZensaRo.Application.Models.Salesman.Entity;
using ZensaRo.Domain.Interfaces;
using BankAccountsFullDto = ZensaRo.Domain.Entities.Settings.BankAccountsFullDto;
using Bankalar = ZensaRo.Domain.Entities.Bank.Bankalar;
using MediatR;

namespace ZensaRo.Application.Features.Test.GetTest;

public class GetTestRequestHandler : IRequestHandler<GetTestRequest, Response<GetTestResponse>>
{
    /// <summary>
    /// Single data source for all four queries, supplied through the constructor.
    /// </summary>
    private readonly IStoredProcedureRepository _storedProcedure;

    public GetTestRequestHandler(IStoredProcedureRepository storedProcedureRepository)
    {
        _storedProcedure = storedProcedureRepository;
    }

    public async Task<Response<GetTestResponse>> Handle(GetTestRequest request, CancellationToken cancellationToken)
    {
        try
        {
            // StoredProcedure'den veriyi çekiyoruz
            var resultPls = await _storedProcedure.ExecuteQueryAsync<Plasiyer>("p_Plasiyerler", null);
            // Select throws if Data is null, and the catch below turns that into a failure
            // response; an empty Data just gives an empty list.
            var dataPls = resultPls.Data.Select(x => new SalesmanDto()
            {
                SalesmanID = x.PlasiyerID,
                BranchID = x.SubeID,
                SalesmanCode = x.PlasiyerKod,
                SalesmanName = x.PlasiyerIsim,
                GroupCodeID = x.GrupKoduID,
                CreatedAt = x.KayitTarihi,
                CreatedBy = x.KayitYapanKullanici,
                CommissionRate = x.KomisyonOrani,
                CommissionType = x.KomisyonSekli,
                Image = x.Resim,
                GroupCode = x.GrupKod
            }).ToList();
            // The success result is built before the remaining three queries, but it only reaches
            // the caller if all of them finish without throwing; a failure in, say, p_Dovizler
            // ends in the catch instead.
            var result = Response<GetTestResponse>.SuccessResult(new GetTestResponse()
            {
                Status = true
            });


            var resultCurr = await _storedProcedure.ExecuteQueryAsync<DovizKur>("p_Dovizler", null);
            // In the currency rows, Alis and Satis become BuyRate and SellRate, and Sec becomes
            // IsSelected.
            var dataCurr = resultCurr.Data.Select(x => new CurrencyDto()
            {
                CurrencyID = x.DovizID,
                CurrencyCode = x.DovizKod,
                CurrencyName = x.DovizIsim,
                Order = x.Sira,
                IsSelected = x.Sec,
                IsDeleted = x.Silindi,
                BuyRate = x.Alis,
                SellRate = x.Satis
            }).ToList();


            var resultBAF = await _storedProcedure.ExecuteQueryAsync<BankaHesaplariFull>("p_BankaHesaplariGetir_Full", null);
            var dataBAF = resultBAF.Data.Select(x => new BankAccountsFullDto()
            {
                ID = x.ID,
                BankName = x.BankaAdi,
                BranchName = x.SubeAdi,
                AccountCode = x.HesapKodu,
                AccountNumber = x.HesapNo,
                IBAN = x.IBAN,
                AccountName = x.HesapAdi,
                CurrencyType = x.DovizTipi
            }).ToList();
            
            ;

            var resultBnk = await _storedProcedure.ExecuteQueryAsync<Bankalar>("p_BankalariGetir", null);
            var dataBnk = resultBnk.Data.Select(x => new BanksDto()
            {
                ID = x.ID,
                BranchID = x.SubeID,
                BankName = x.BankaAdi,
                Website = x.WebSitesi,
                CreatedAt = x.KayitTarihi,
                CreatedBy = x.KayitYapanKullanici,
                UpdatedAt = x.DuzenlemeTarihi,
                UpdatedBy = x.DuzenlemeYapanKullanici,
                IsDeleted = x.Silindi,
                DeletedAt = x.SilinenTarih,
                DeletedBy = x.SilenKullanici
            }).ToList();
            ;

            return result;
        }
        catch (Exception ex)
        {
            // Every exception type, including one from a mapping, becomes a failure whose single
            // message is the fixed prefix followed by ex.Message.
            return Response<GetTestResponse>.Fail(["Beklenmedik bir hata oluştu: " + ex.Message]);
        }
    }
}
