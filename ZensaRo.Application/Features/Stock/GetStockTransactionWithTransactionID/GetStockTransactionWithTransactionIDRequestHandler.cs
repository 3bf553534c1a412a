/*
 * Looks up one stock movement by calling two stored procedures with the same request id. One
 * returns serial rows and the other returns movement rows; each result is mapped to DTOs, and the
 * full serial list is attached to every movement. Three permission flags must all be true before
 * any database call. A false flag throws ForbiddenException, which the catch turns into a failed
 * Response carrying the exception message, just as it does for query errors.
 */
using ZensaRo.Application.Models;
using ZensaRo.Application.Models.Stock.Dtos;
using ZensaRo.Application.Models.Stock.Entity;
using ZensaRo.Application.Services;
using ZensaRo.Domain.Interfaces;
using MediatR;

namespace ZensaRo.Application.Features.Stock.GetStockTransactionWithTransactionID;

public class GetStockTransactionWithTransactionIDRequestHandler : IRequestHandler<GetStockTransactionWithTransactionIDRequest, Response<GetStockTransactionWithTransactionIDResponse>>
{
    /// <summary>
    /// Runs both stored-procedure queries; each result exposes its rows through Data.
    /// </summary>
    private readonly IStoredProcedureRepository _storedProcedureRepository;
    /// <summary>
    /// Its UserPermissions flags decide whether the handler may read anything.
    /// </summary>
    private readonly UserPermissionService _permission;
    public GetStockTransactionWithTransactionIDRequestHandler(IStoredProcedureRepository storedProcedureRepository, UserPermissionService permission)
    {
        _storedProcedureRepository = storedProcedureRepository;
        _permission = permission;
    }
    public async Task<Response<GetStockTransactionWithTransactionIDResponse>> Handle(GetStockTransactionWithTransactionIDRequest request, CancellationToken cancellationToken)
    {
        try
        {
            // The checks run from the broadest flag to the most specific. The first false one
            // stops the request before either query runs.
            if (!_permission.UserPermissions.Stok)
            {
                throw new Exceptions.ForbiddenException();
            }
            if (!_permission.UserPermissions.StokStokHareketi)
            {
                throw new Exceptions.ForbiddenException();
            }
            if (!_permission.UserPermissions.StokStokHareketiGor)
            {
                throw new Exceptions.ForbiddenException();
            }
            // The serial query receives the request's TransactionId under @HareketID.
            var parameters = new Dictionary<string, object>
        {
            { "@HareketID", request.TransactionId }
        };
            var stockSeriesList = await _storedProcedureRepository.ExecuteQueryAsync<StokSerileriGetir>("p_StokSerileriGetir", parameters);

            // Each serial row is copied field by field into a GetStockSeriesDto. ToList builds the
            // list once, so the movement mapping below reuses this one instance.
            var getStockSeriesDtoList = stockSeriesList.Data
            .Select(x => new GetStockSeriesDto
            {
                ID = x.ID,
                StockID = x.StokID,
                TransactionID = x.HareketID,
                ParentID = x.UstID,
                SerialNumber = x.SeriNo,
                Date = x.Tarih,
                InOut = x.GC,
                Quantity = x.Miktar,
                Unit = x.Birim,
                Description1 = x.Aciklama1,
                Description2 = x.Aciklama2,
                CreatedDate = x.KayitTarihi,
                CreatedByUser = x.KayitYapanKullanici,
                UpdatedDate = x.DuzenlemeTarihi,
                UpdatedByUser = x.DuzenlemeYapanKullanici,
                IsDeleted = x.Silindi,
                DeletedByUser = x.SilenKullanici,
                DeletedDate = x.SilinenTarih,
                StockCode = x.StokKod,
                Order = x.Sira
            })
            .ToList();
            // The movement procedure takes the same id under a different parameter name, so it
            // gets its own dictionary.
            var parameters1 = new Dictionary<string, object>
        {
            { "@StokHareketleriID", request.TransactionId }
        };
            var stockTransactionList = await _storedProcedureRepository.ExecuteQueryAsync<StokHareketiGetir>("p_StokHareketiGetir", parameters1);

            // Every movement DTO gets the same getStockSeriesDtoList reference. If two movements
            // came back, both would list all serial rows, and a change made through one would show
            // in the other.
            var getStockTransactionDtoList = stockTransactionList.Data
            .Select(x => new GetStockTransactionDto
            {
                StockTransactionId = x.StokHareketleriID,
                StockId = x.StokID,
                TransactionDate = x.IslemTarihi,
                DocumentNumber = x.BelgeNo,
                DocumentType = x.BelgeTipi,
                WarehouseId = x.DepoID,
                WarehouseCode = x.DepoKod,
                SalesmanId = x.Plasiyer,
                SalesmanCode = x.PlasiyerKod,
                InOut = x.GC,
                Quantity = x.Miktar,
                Unit = x.Birim,
                BaseQuantity = x.TemelMiktar,
                BaseUnit = x.TemelBirim,
                Price = x.Fiyat,
                Amount = x.Tutar,
                CurrencyPrice = x.DovizFiyat,
                CurrencyId = x.DovizID,
                CurrencyCode = x.DovizKod,
                CurrencyAmount = x.DovizTutar,
                ExchangeRate = x.Kur,
                Description = x.Aciklama,
                CreatedDate = x.KayitTarihi,
                CreatedByUser = x.KayitYapanKullanici,
                UpdatedDate = x.DuzenlemeTarihi,
                UpdatedByUser = x.DuzenlemeYapanKullanici,
                IsDeleted = x.Silindi,
                DeletedDate = x.SilinenTarih,
                DeletedByUser = x.SilenKullanici,
                IsProcessed = x.Islenmis,
                ParentId = x.UstID,
                Type = x.Tip,
                GroupCode1Id = x.GrupKodu1ID,
                GroupCode1 = x.GrupKodu1,
                getStockSeriesDtos = getStockSeriesDtoList
            })
            .ToList();

            // Data holds whatever movement rows came back. It is an empty list when there are
            // none, and that still counts as success here.
            var response = new GetStockTransactionWithTransactionIDResponse
            {
                Data = getStockTransactionDtoList
            };

            return Response<GetStockTransactionWithTransactionIDResponse>.SuccessResult(response);

        }
        catch (Exception ex)
        {
            // Every exception lands here, including ForbiddenException. The caller gets a failed
            // Response whose single message is a fixed Turkish prefix followed by ex.Message.
            return Response<GetStockTransactionWithTransactionIDResponse>.Fail(new[] { $"Beklenmedik bir hata oluştu: {ex.Message}" });
        }
    }
}
