/*
 * Carries the criteria for a customer list query: an opening type that must always be given, plus
 * optional ids, group codes, balance type, bounds and dates, flags, a name and sort settings.
 * Every other criterion is nullable, so null stays distinct from false or zero.
 */
using ZensaRo.Domain.Enum;
using System.ComponentModel.DataAnnotations;

namespace ZensaRo.Domain.Entities.Customer
{
    public class CustomerListFilter
    {
        /// <summary>
        /// The required modifier makes an object initializer that omits this member fail to
        /// compile, and System.Text.Json rejects input lacking it.
        /// </summary>
        [Required]
        public required CustomerListOpeningType CustomerListOpeningType { get; set; }
        public int? CustomerID { get; set; }
        public int? CustomerID2 { get; set; }
        public int? GroupCode1ID { get; set; }
        public int? GroupCode2ID { get; set; }
        public int? GroupCode3ID { get; set; }
        public int? GroupCode4ID { get; set; }
        public int? GroupCode5ID { get; set; }
        public int? GroupCode6ID { get; set; }
        public string? BalanceType { get; set; }
        public string? CurrencyCode { get; set; }
        public DateTime? BalanceDate { get; set; }
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }
        public decimal? MinBalance { get; set; }
        public decimal? MaxBalance { get; set; }
        public bool? Status { get; set; }
        /// <summary>
        /// StatusList starts as null, not an empty list, so check it before iterating.
        /// </summary>
        public List<bool>? StatusList { get; set; } = null;
        public bool? IsAlici { get; set; }
        public bool? IsSatici { get; set; }
        public bool? IsPersonel { get; set; }
        public string? CustomerName { get; set; }
        public bool? ExcludeZeroBalance { get; set; }
        public string? SortColumn { get; set; }
        /// <summary>
        /// isAscDsc starts as "DESC" but accepts any text, including null.
        /// </summary>
        public string? isAscDsc { get; set; } = "DESC";
        public string? Starts { get; set; }
        public DateTime FirstDate { get; set; }
        public DateTime LastDate { get; set; }
        public string? CariIsim { get; set; }
        public string? HareketTipi { get; set; }
        public string? Item { get; set; }
        public string? Kullanici { get; set; }
    }
}
