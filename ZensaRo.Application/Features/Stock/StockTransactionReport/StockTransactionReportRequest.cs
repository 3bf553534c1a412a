/*
 * Carries the filter, sort and paging values of a stock movement report query. The handler copies
 * each filter into a StockTransactionListFilter and passes the page values separately.
 */
using ZensaRo.Domain.Repositories;
using MediatR;
using Swashbuckle.AspNetCore.Annotations;
using ZensaRo.Application.Models;

namespace ZensaRo.Application.Features.Stock.StockTransactionReport
{
    public class StockTransactionReportRequest : IRequest<Response<StockTransactionReportResponse>>
    {
        /// <summary>
        /// A single nullable flag, copied into the filter's StatusIds.
        /// </summary>
        [SwaggerSchema("Durum", Nullable = true)]
        public bool? StatusList { get; set; }


        [SwaggerSchema("StokKoduBaslangic", Nullable = true)]
        public string? StockCodeStart { get; set; } = null;
        [SwaggerSchema("StokKoduBitis", Nullable = true)]
        public string? StockCodeEnd { get; set; } = null;
        [SwaggerSchema("StokIsim", Nullable = true)]
        public string? StockName { get; set; } = null;
        [SwaggerSchema("StokID", Nullable = true)]
        public int? StockId { get; set; } = null;
        [SwaggerSchema("Barkod", Nullable = true)]
        public string? Barcode { get; set; } = null;
        [SwaggerSchema("BelgeNo", Nullable = true)]
        public string? DocumentNumber { get; set; } = null;
        [SwaggerSchema("CariID", Nullable = true)]
        public int? CustomerId { get; set; } = null;
        /// <summary>
        /// Each group code and the warehouse filter hold one int? despite the List names, and they
        /// default to 0 rather than null.
        /// </summary>
        [SwaggerSchema("GrupKodu1", Nullable = true)]
        public int? GroupCode1List { get; set; } = 0;
        [SwaggerSchema("GrupKodu2", Nullable = true)]
        public int? GroupCode2List { get; set; } = 0;
        [SwaggerSchema("GrupKodu3", Nullable = true)]
        public int? GroupCode3List { get; set; } = 0;
        [SwaggerSchema("GrupKodu4", Nullable = true)]
        public int? GroupCode4List { get; set; } = 0;
        [SwaggerSchema("GrupKodu5", Nullable = true)]
        public int? GroupCode5List { get; set; } = 0;
        [SwaggerSchema("GrupKodu6", Nullable = true)]
        public int? GroupCode6List { get; set; } = 0;

        [SwaggerSchema("DepoID", Nullable = true)]
        public int? WarehouseIdList { get; set; } = 0; //DepoID

        [SwaggerSchema("IslemTarihiBaslangic", Nullable = true)]
        public DateTime? TransactionDateStart { get; set; } = null;

        [SwaggerSchema("IslemTarihiBitis", Nullable = true)]
        public DateTime? TransactionDateEnd { get; set; } = null;

        /// <summary>
        /// SortColumn and isAscDsc pass through to the repository unchanged; isAscDsc defaults to
        /// "DESC".
        /// </summary>
        public string? SortColumn { get; set; } = null;
        public string? isAscDsc { get; set; } = "DESC";


        /// <summary>
        /// Defaults to page 1 of 10 rows. The handler reads both values with .Value, so an explicit
        /// null makes the report fail.
        /// </summary>
        [SwaggerSchema("Sayfa Numarası", Nullable = true)]
        public int? PageNumber { get; set; } = 1;
        [SwaggerSchema("Sayfa Boyutu", Nullable = true)]
        public int? PageSize { get; set; } = 10;
    }
}
