/*
 * English-named counterpart of KasaTransferHareketleri, pairing an outgoing and an incoming desk
 * for one transfer, with the same twelve properties in order.
 */
namespace ZensaRo.Application.Models.Case.Dtos;

using System;

public class CaseTransferMovementsDto
{
    public string GuidID { get; set; }
    public string OutgoingCashDeskCode { get; set; }
    public string OutgoingCashDeskName { get; set; }
    public string IncomingCashDeskCode { get; set; }
    public string IncomingCashDeskName { get; set; }
    public DateTime? TransactionDate { get; set; }
    public string DocumentNumber { get; set; }
    public string Description { get; set; }
    public decimal? Amount { get; set; }
    public string ReportCode { get; set; }
    /// <summary>
    /// CreatedAt is a string, matching KayitTarihi in the entity, while TransactionDate stays a
    /// DateTime?.
    /// </summary>
    public string CreatedAt { get; set; }
    public string CreatedBy { get; set; }
}
