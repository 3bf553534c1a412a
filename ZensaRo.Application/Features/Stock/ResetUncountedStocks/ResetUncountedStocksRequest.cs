/*
 * Carries the filters for resetting uncounted stocks: warehouse, date range, branch, six group
 * codes and a description. The handler passes the dates, warehouse and groups to the count-list
 * query. It uses StartDate, BranchId and Description on every stock movement it writes.
 */
using ZensaRo.Application.Models;
using MediatR;
using Swashbuckle.AspNetCore.Annotations;
using System.ComponentModel.DataAnnotations;

namespace ZensaRo.Application.Features.Stock.ResetUncountedStocks
{
    public class ResetUncountedStocksRequest : IRequest<Response<ResetUncountedStocksResponse>>
    {
        [SwaggerSchema(Description = "Depo ID (zorunlu)", Nullable = false)]
        public int WarehouseID { get; set; }

        [SwaggerSchema(Description = "Başlangıç tarihi (zorunlu)", Format = "date", Nullable = false)]
        public DateTime StartDate { get; set; }

        [SwaggerSchema(Description = "Bitiş tarihi (zorunlu)", Format = "date", Nullable = false)]
        public DateTime EndDate { get; set; }

        /// <summary>
        /// Defaults to -1. The handler treats -1 or null as "use the branch from the caller's
        /// claims", so only some other explicit value overrides that branch.
        /// </summary>
        [SwaggerSchema(Description = "SubeId  ", Nullable = false)]
        [Required]
        public int? BranchId { get; set; } = -1;

        [SwaggerSchema(Description = "Grup 1 kodu (isteğe bağlı)", Nullable = true)]
        public string Group1 { get; set; } = string.Empty;

        [SwaggerSchema(Description = "Grup 2 kodu (isteğe bağlı)", Nullable = true)]
        public string Group2 { get; set; } = string.Empty;

        [SwaggerSchema(Description = "Grup 3 kodu (isteğe bağlı)", Nullable = true)]
        public string Group3 { get; set; } = string.Empty;

        [SwaggerSchema(Description = "Grup 4 kodu (isteğe bağlı)", Nullable = true)]
        public string Group4 { get; set; } = string.Empty;

        [SwaggerSchema(Description = "Grup 5 kodu (isteğe bağlı)", Nullable = true)]
        public string Group5 { get; set; } = string.Empty;

        [SwaggerSchema(Description = "Grup 6 kodu (isteğe bağlı)", Nullable = true)]
        public string Group6 { get; set; } = string.Empty;

        [SwaggerSchema(Description = "Acıklama (isteğe bağlı)", Nullable = true)]
        public string Description { get; set; } = string.Empty;



    }
}
