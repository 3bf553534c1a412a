/*
 * Declares the MediatR request for a paged list of customer account movements. It carries a
 * required opening type, two customer IDs, six optional group-code filters, and balance, currency
 * and date filters. It also holds buyer, seller and staff flags, a name search, and sorting and
 * paging fields. This type itself fixes only the defaults: no sort column, "DESC" order, page 1
 * and a page size of 10.
 */
using ZensaRo.Domain.Enum;
using ZensaRo.Application.Exceptions;
using ZensaRo.Application.Extensions;
using ZensaRo.Application.Features.Customer.GetCustomerTransactionList;
using ZensaRo.Application.Interfaces;
using ZensaRo.Application.Models;
using ZensaRo.Application.Models.Customer.Dtos;
using ZensaRo.Application.Models.Customer.Entity;
using ZensaRo.Application.Models.Stock.Dtos;
using ZensaRo.Application.Models.Stock.Entity;
using ZensaRo.Application.Services;
using ZensaRo.Domain.Common;
using ZensaRo.Domain.Entities;
using LinqKit;
using MediatR;
using Microsoft.EntityFrameworkCore;
using Swashbuckle.AspNetCore.Annotations;
using System.ComponentModel.DataAnnotations;

namespace ZensaRo.Application.Features.Customer.GetCustomerTransactionList;

public class GetCustomerTransactionListRequest : IRequest<Response<GetCustomerTransactionListResponse>>
{
    #region Properties

    /// <summary>
    /// The required modifier forces every object initializer to set this value, while [Required]
    /// marks it for model validation on incoming requests.
    /// </summary>
    [Required] public required CustomerListOpeningType CustomerListOpeningType { get; set; }
    public int CustomerID { get; set; } //1
    public int CustomerID2 { get; set; } //2
    public int? GroupCode1ID { get; set; }
    public int? GroupCode2ID { get; set; }
    public int? GroupCode3ID { get; set; }
    public int? GroupCode4ID { get; set; }
    public int? GroupCode5ID { get; set; }
    public int? GroupCode6ID { get; set; }
    public string? BalanceType { get; set; } //B:Borc,A:Alacak,T:Tümü
    public string? CurrencyCode { get; set; }
    public DateTime? BalanceDate { get; set; } // Tarih filtre
    public DateTime? StartDate { get; set; } // ilk ve son tarihler
    public DateTime? EndDate { get; set; }
    public decimal? MinBalance { get; set; }
    public decimal? MaxBalance { get; set; }
    /// <summary>
    /// May be null as well as empty, and each entry is a plain bool, so the list can hold true,
    /// false or both.
    /// </summary>
    public List<bool>? StatusList { get; set; }
    public bool? IsAlici { get; set; }
    public bool? IsSatici { get; set; }
    public bool? IsPersonel { get; set; }
    public string? CustomerName { get; set; } //modal
    public bool? ExcludeZeroBalance { get; set; } //modal
    /// <summary>
    /// Starts as null, so a caller that sends no column leaves the choice unset rather than naming
    /// a default column.
    /// </summary>
    public string? SortColumn { get; set; } = null;
    /// <summary>
    /// Defaults to the string "DESC" when the caller omits it; being a free string, it is not
    /// limited to two values by this type.
    /// </summary>
    public string? isAscDsc { get; set; } = "DESC";

    /// <summary>
    /// The initializer only applies when the field is absent; because the type is nullable, an
    /// explicit null from the caller replaces the default of 1, and the same holds for PageSize and
    /// its default of 10.
    /// </summary>
    [SwaggerSchema("Sayfa Numarası", Nullable = true)] public int? PageNumber { get; set; } = 1;

    [SwaggerSchema("Sayfa Boyutu", Nullable = true)] public int? PageSize { get; set; } = 10;

    #endregion Properties
}
