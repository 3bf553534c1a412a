/*
 * Declares the asynchronous data-access contract for Stoklar. It extends the generic read-write
 * and read-only repository contracts with stock-specific lookups, listings and operations. Every
 * member returns a Task, so callers must await the result. Paged listings take a filter object
 * plus PageNumber and PageSize, while the V2 count list takes only the filter. Several operations
 * report their outcome only as a bool.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ZensaRo.Domain.Entities.Stock;
using ZensaRo.Domain.Interfaces;
using ZensaRo.Application.Models.Stock.Entity;
using vw_StoklarListesi = ZensaRo.Domain.Entities.Stock.vw_StoklarListesi;

namespace ZensaRo.Domain.Repositories
{
    public interface IStockRepository : IGenericRepository<Stoklar>, IGenericReadOnlyRepository<Stoklar>, IRepository
    {
        /// <summary>
        /// Returns a list of view rows for one id, so callers must handle zero or several rows.
        /// </summary>
        Task<List<vw_StoklarListesi>> GetByStockIdAsync(int id);
        
        Task<List<Stoklar>> GetByStockModelCardIdAsync(int id);

        /// <summary>
        /// Takes the current record's id; the previous-record lookup below mirrors it.
        /// </summary>
        Task<Stoklar> GetByNextStockIdAsync(int id);

        Task<Stoklar> GetByPreviousStockIdAsync(int id);

        Task<StBakiye> GetByBalanceToStockIdAsync(int id);

        Task<Depolar> GetByWarehouseModelWarehouseCodeAsync(int DepoKodu);

        Task<StokBirim> GetByStockUnitModelUnitCodeAsync(string BirimKodu, int StokID);

        Task<OlcuBirimleri> GetByUnitsOfMeasurementModelUnitCodeAsync(string BirimKodu);

        Task<Stoklar> GetStockWithStockCodeAsync(string StokKod);
        
        Task<Stoklar> GetStockCardWithStockCodeAsync(string StokKod);

        /// <summary>
        /// Combines the filter with PageNumber and PageSize into one response type rather than
        /// returning a bare list.
        /// </summary>
        Task<GetStockTransactionListResponse> GetStockTransactionListOptinalFilterAsync(StockTransactionListFilter request, int PageNumber, int PageSize);
        
        Task<List<vw_Stoklar>> GetByvw_StoklarAsync();

        Task<List<StokFiyatlar>> GetByStokFiyatlarAsync();

        Task<decimal> GetByStockTakingBalanceAsync(int stokid, int depoId, DateTime date);

        Task<Stoklar> GetByStockWithBarcodeAsync(string barkod);

        Task<Stoklar> GetByStockWithBarcodeFromStokUnitAsync(string barkod);

        Task<bool> StockCensusCancellation(DateTime date);

        Task<bool> ProcessedStockCensusCancellation(DateTime date);

        Task<GetSayilmayanStoklarListesiResponse> GetWarehouseBasedCountList(ResetUncountedStocksFilter resetUncountedStocksFilter, int PageNumber, int PageSize);
        
        /// <summary>
        /// Unlike the version above, this takes no paging parameters.
        /// </summary>
        Task<GetSayilmayanStoklarListesiResponseV2> GetWarehouseBasedCountListV2(ResetUncountedStocksFilter resetUncountedStocksFilter);

        Task<GetStockLabelsPrintingListResponse> GetStockLabelsPrinting(StockLabelsPrintingFilter request, int PageNumber, int PageSize);
        
        Task<List<StokHareketleri>> DeleteStockTransaction(string Baglanti);
        
        Task<List<vw_r_DepoBakiyeSayim>> GetWarehouseBalance(int StokID, int DepoID,DateTime Tarih);

        /// <summary>
        /// Tip is a free-form string, so the implementation decides which values it accepts.
        /// </summary>
        Task<decimal> StockCostCalculate(int StokID, string Tip);

        Task<List<StBakiyesi>> GetStockMovementList(int StokID, int DepoID, DateTime Tarih, string Tip);
        
        Task<bool> ProcessedStockCounting(DateTime date, string kullanici);

        Task<int> GetServiceStockAsync(string StokKodu);

        Task<SonStokFiyat> GetStockPriceListAsync(string BirimKodu, string StokKodu);

        Task<bool> UpdateStockModelDataTable(int stokID);

        Task<List<IstisnaKodlari>> GetExemptionCodeListAsync(string Grubu);

        Task<bool> WarehouseBalancingProcess(int DepoId);

        /// <summary>
        /// Batches lookups for many ids into one call and returns a read-only dictionary keyed by
        /// int.
        /// </summary>
        Task<IReadOnlyDictionary<int, StockLatestPrices>> GetLatestPricesByStockIdsAsync(IEnumerable<int> stockIds);

        /// <summary>
        /// Needs all four keys together to locate a single lookup result.
        /// </summary>
        Task<StockPriceUpdateLookup> GetStockPriceUpdateLookupAsync(int stokId, string tip, int sira, string birimKodu);
    }
}
