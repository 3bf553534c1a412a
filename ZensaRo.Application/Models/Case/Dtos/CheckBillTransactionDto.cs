/*
 * One step in a cheque or note's history, with status, date, Code and Name, payroll number,
 * description and recorder. DeleteFlag is a string, not a bool.
 */
using System;

namespace ZensaRo.Application.Models.Case.Dtos;

public class CheckBillTransactionDto
{
    public int? ID { get; set; }
    public int? CheckNoteId { get; set; }
    public string DocumentStatus { get; set; }
    public DateTime? TransactionDate { get; set; }
    public string Code { get; set; }
    public string Name { get; set; }
    public string PayrollNumber { get; set; }
    public string Description { get; set; }
    public DateTime? RecordDate { get; set; }
    public string RecordedByUser { get; set; }
    public string DeleteFlag { get; set; }
}
