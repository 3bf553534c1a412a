/*
 * English-named counterpart of CekSenetIslemlerV2, with the same sixteen properties in order,
 * linking a CheckNoteID to a TransactionID and to a ParentID.
 */
using System;

namespace ZensaRo.Application.Models.Case.Dtos;

public class CheckNoteTransactionsV2
{
    public int? ID { get; set; }
    public int? CheckNoteID { get; set; }
    public string DocumentStatus { get; set; }
    public int? TransactionID { get; set; }
    public DateTime? TransactionDate { get; set; }
    public string PayrollNumber { get; set; }
    public string Description { get; set; }
    public DateTime? RecordDate { get; set; }
    public string RecordedByUser { get; set; }
    public DateTime? UpdateDate { get; set; }
    public string UpdatedByUser { get; set; }
    /// <summary>
    /// IsDeleted is a plain bool, so an instance built without it reads false, unlike DeleteFlag in
    /// CheckBillTransactionDto, which is a string.
    /// </summary>
    public bool IsDeleted { get; set; }
    public string DeletedByUser { get; set; }
    public DateTime? DeletedDate { get; set; }
    public int? ParentID { get; set; }
    public string Connection { get; set; }
}
