/*
 * Carries the filters for stock label printing as a MediatR request, answered with a Response that
 * wraps StockLabelsPrintingResponse. When StocksWithChangingPrice is true, the handler reads only
 * the two price-change dates. Otherwise it copies every filter, sort and paging field into a
 * StockLabelsPrintingFilter for the stock repository. The nullable lists and values let a filter
 * the client leaves out pass through as null.
 */
using ZensaRo.Application.Models;
using ZensaRo.Application.Models.Stock.Entity;
using ZensaRo.Domain.Interfaces;
using MediatR;
using Swashbuckle.AspNetCore.Annotations;

namespace ZensaRo.Application.Features.Stock.StockLabelsPrinting
{
    public class StockLabelsPrintingRequest : IRequest<Response<StockLabelsPrintingResponse>>
    {
        [SwaggerSchema("Durum listesi (true/false)", Nullable = true)]
        public List<bool>? Status { get; set; }

        [SwaggerSchema("Grup 1 ID listesi", Nullable = true)]
        public List<int>? Group1Ids { get; set; }

        [SwaggerSchema("Grup 2 ID listesi", Nullable = true)]
        public List<int>? Group2Ids { get; set; }

        [SwaggerSchema("Grup 3 ID listesi", Nullable = true)]
        public List<int>? Group3Ids { get; set; }

        [SwaggerSchema("Grup 4 ID listesi", Nullable = true)]
        public List<int>? Group4Ids { get; set; }

        [SwaggerSchema("Grup 5 ID listesi", Nullable = true)]
        public List<int>? Group5Ids { get; set; }

        [SwaggerSchema("Grup 6 ID listesi", Nullable = true)]
        public List<int>? Group6Ids { get; set; }

        [SwaggerSchema("Marka ID listesi", Nullable = true)]
        public List<int>? BrandIds { get; set; }

        [SwaggerSchema("Model ID listesi", Nullable = true)]
        public List<int>? ModelIds { get; set; }

        [SwaggerSchema("Stok Kod (Başlangıç)", Nullable = true)]
        public string? StockCodeStart { get; set; }

        [SwaggerSchema("Stok Kod (Bitiş)", Nullable = true)]
        public string? StockCodeEnd { get; set; }

        [SwaggerSchema("Stok İsmi (Contains)", Nullable = true)]
        public string? StockName { get; set; }

        [SwaggerSchema("Barkod", Nullable = true)]
        public string? Barcode { get; set; }

        [SwaggerSchema("Stok ID (Barkod ile alternatif)", Nullable = true)]
        public int? StockId { get; set; }

        [SwaggerSchema("Minimum Bakiye", Nullable = true)]
        public decimal? BalanceMin { get; set; }

        [SwaggerSchema("Maksimum Bakiye", Nullable = true)]
        public decimal? BalanceMax { get; set; }

        /// <summary>
        /// Defaults to false. These flags and the balance bounds are copied into the filter
        /// unchanged, and the repository decides how they narrow the list.
        /// </summary>
        [SwaggerSchema("Sıfır Bakiye Getirme", Nullable = true)]
        public bool? ExcludeZeroBalance { get; set; } = false;

        [SwaggerSchema("Eksi Bakiye Getirme", Nullable = true)]
        public bool? ExcludeNegativeBalance { get; set; } = false;

        /// <summary>
        /// Only true selects the price-change branch in the handler. False and null both lead to
        /// the filtered, paged stock list.
        /// </summary>
        [SwaggerSchema("Fiyati Degisen Stoklari Getir", Nullable = true)]
        public bool? StocksWithChangingPrice { get; set; } = false;

        /// <summary>
        /// Both dates default to DateTime.Now at the moment the request object is built, so a
        /// client that omits them usually sends the same day as both bounds. The handler formats
        /// each one as an eight-digit year-month-day string.
        /// </summary>
        [SwaggerSchema("Stok Fiyat Degisme Tarihi 1", Nullable = true)]
        public DateTime? StockPriceChangeDate1 { get; set; } = DateTime.Now;

        [SwaggerSchema("Stok Fiyat Degisme Tarihi 2", Nullable = true)]
        public DateTime? StockPriceChangeDate2 { get; set; } = DateTime.Now;

        [SwaggerSchema("Grup Kodlarını Getir", Nullable = true)]
        public bool GetGroupCodes { get; set; } = false;

        [SwaggerSchema("Fiyatları Getir", Nullable = true)]
        public bool GetPrices { get; set; } = false;

        /// <summary>
        /// SortColumn and isAscDsc are copied into the filter as given, and the repository
        /// interprets them.
        /// </summary>
        [SwaggerSchema("SortColumn", Nullable = true)]
        public string? SortColumn { get; set; } = "StokID";

        [SwaggerSchema("isAscDsc", Nullable = true)]
        public string? isAscDsc { get; set; } = "KayitTarihi";

        /// <summary>
        /// The handler reads PageNumber and PageSize with .Value, so an explicit null makes it
        /// throw, and its catch returns that as a failure. Omitted values keep 0 and 10.
        /// </summary>
        [SwaggerSchema("Sayfa Numarası", Nullable = true)]
        public int? PageNumber { get; set; } = 0;

        [SwaggerSchema("Sayfa Boyutu", Nullable = true)]
        public int? PageSize { get; set; } = 10;
    }
}
