/*
 * Wraps the full, unpaged list of cheque and promissory-note rows; each row carries labelled type
 * and status strings, dates, an amount and party names, all of them nullable.
 */
namespace ZensaRo.Application.Features.PreAccounting.CheckPromissoryNoteList;

public class CheckPromissoryNoteListResponse
{
    public List<CheckPromissoryNoteListItemDto> Data { get; set; } = new();
}

public class CheckPromissoryNoteListItemDto
{
    public string? TransactionType { get; set; }
    public string? BordroNo { get; set; }
    public DateTime? RecordDate { get; set; }
    public string? CustomerName { get; set; }
    public string? DocumentStatus { get; set; }
    public decimal? Amount { get; set; }
    public string? Debtor { get; set; }
    public DateTime? DueDate { get; set; }
    public DateTime? PaymentDate { get; set; }
    public string? Endorser { get; set; }
}
