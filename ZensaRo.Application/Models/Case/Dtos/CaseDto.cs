/*
 * English-named counterpart of the Kasa desk record, with the same twenty properties in the same
 * order and types.
 */
namespace ZensaRo.Application.Models.Case.Dtos;

using System;

public class CaseDto
{
    public int? CashDeskID { get; set; }
    public int? BranchID { get; set; }
    public bool? IsActive { get; set; }
    public string CashDeskCode { get; set; }
    public string CashDeskName { get; set; }
    public DateTime? StartDate { get; set; }
    /// <summary>
    /// OpeningBalance, OpeningBalanceInCurrency and ExchangeRate are kept as separate values;
    /// nothing in this class derives one from another.
    /// </summary>
    public decimal? OpeningBalance { get; set; }
    public decimal? OpeningBalanceInCurrency { get; set; }
    public decimal? ExchangeRate { get; set; }
    public bool? IsForeignCurrency { get; set; }
    public int? CurrencyID { get; set; }
    public string CreatedBy { get; set; }
    public DateTime? CreatedAt { get; set; }
    public DateTime? UpdatedAt { get; set; }
    public string UpdatedBy { get; set; }
    /// <summary>
    /// IsDeleted, DeletedBy and DeletedAt are all optional, so a null IsDeleted is distinct from
    /// false.
    /// </summary>
    public bool? IsDeleted { get; set; }
    public string DeletedBy { get; set; }
    public DateTime? DeletedAt { get; set; }
    public string CurrencyCode { get; set; }
    public string AuthorizedUser { get; set; }

}
