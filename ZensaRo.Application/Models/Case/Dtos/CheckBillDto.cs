/*
 * Full record of one cheque or note. It holds the transaction type, payroll number, customer,
 * principal debtor and endorser, and maturity and payment dates. It also holds the bank account
 * and location, serial number, two descriptions, amount, group code, and audit and deletion
 * fields.
 */
namespace ZensaRo.Application.Models.Case.Dtos;

using System;

public class CheckBillDto
{
    public int? ID { get; set; }
    public string TransactionType { get; set; }
    public string PayrollNumber { get; set; }
    /// <summary>
    /// RecordDate and RecordDateDb are both DateTime? and are held apart; nothing in the class
    /// copies one into the other.
    /// </summary>
    public DateTime? RecordDate { get; set; }
    public int? CustomerId { get; set; }
    public string CustomerCode { get; set; }
    public string CustomerName { get; set; }
    public string AC { get; set; }
    public string PrincipalDebtor { get; set; }
    public string Endorser { get; set; }
    public bool? PostToCustomer { get; set; }
    public DateTime? MaturityDate { get; set; }
    public DateTime? PaymentDate { get; set; }
    public string AccountNumber { get; set; }
    public string IbanNumber { get; set; }
    public string Bank { get; set; }
    public string Branch { get; set; }
    public string City { get; set; }
    public string District { get; set; }
    public string SerialNumber { get; set; }
    public string Description1 { get; set; }
    public string Description2 { get; set; }
    public decimal? Amount { get; set; }
    public DateTime? RecordDateDb { get; set; }
    public string CreatedByUser { get; set; }
    public DateTime? EditDate { get; set; }
    public string EditedByUser { get; set; }
    public bool? IsDeleted { get; set; }
    public DateTime? DeletedDate { get; set; }
    public string DeletedByUser { get; set; }
    public string Type { get; set; }
    public int? GroupCode1Id { get; set; }
    public string GroupCode1 { get; set; }
    /// <summary>
    /// TrackingNumber is a string here, while CheckBillListDto and CekSenetListesi hold it as an
    /// int?.
    /// </summary>
    public string TrackingNumber { get; set; }
}
