/*
 * English-named counterpart of CekSenetListesi: one row of the cheque and note list, with
 * thirty-four properties in the same order and types. Each trailing comment gives the entity's
 * matching name.
 */
namespace ZensaRo.Application.Models.Case.Dtos;

using System;

public class CheckBillListDto
{
    /// <summary>
    /// Order is a long? while ID is an int?, so copying Order into an int field needs an explicit
    /// narrowing cast.
    /// </summary>
    public long? Order { get; set; }              // Sıra
    public int? ID { get; set; }

    public string TransactionType { get; set; }     // İslem Turu
    public int? TrackingNumber { get; set; }        // Takip No
    public string PayrollNumber { get; set; }       // Bordro No
    public DateTime? RecordDate { get; set; }       // Kayıt Tarihi
    public int? CustomerID { get; set; }              // Cari ID
    public string CustomerCode { get; set; }        // Cari Kod
    public string CustomerName { get; set; }        // Cari İsim
    /// <summary>
    /// ProcessToCustomer is a bool?, giving three states: true, false and unset.
    /// </summary>
    public bool? ProcessToCustomer { get; set; } // Cariye Islensin
    public string Type { get; set; }                // Tip
    public string AC { get; set; }
    public string PrincipalDebtor { get; set; }     // Asil Borclu
    public string Endorser { get; set; }            // Ciro Eden
    public DateTime? DueDate { get; set; }          // Vade Tarihi
    public DateTime? PaymentDate { get; set; }          // Odeme Tarihi
    public decimal? Amount { get; set; }             // Tutar
    public string AccountNumber { get; set; }       // Hesap No
    public string IbanNumber { get; set; }          // IBAN No
    public string Bank { get; set; }                // Banka
    public string Branch { get; set; }              // Şube
    public string City { get; set; }                // İl
    public string District { get; set; }            // İlçe
    public string SerialNumber { get; set; }        // Seri No
    public string Description1 { get; set; }        // A çıklama 1
    public string Description2 { get; set; }        // A çıklama 2
    /// <summary>
    /// DueDay and RemainingDays are int?, so a row whose days are not filled reads null rather than
    /// 0; a LINQ Sum over them ignores the nulls.
    /// </summary>
    public int? DueDay { get; set; }              // Vade Günü
    public int? RemainingDays { get; set; }              // Kalan Gun
    public string EndorsedTo { get; set; }          // Ciro Edilen
    public DateTime? TransactionDate { get; set; }  // Işlem Tarihi
    public string EndorsedPayrollNumber { get; set; }  // Ciro Edilen Bordro No
    /// <summary>
    /// AverageValor is an int? while PaidAmount is a decimal?, so only the amount carries
    /// fractions.
    /// </summary>
    public int? AverageValor { get; set; }        // Ortalama Valor
    public decimal? PaidAmount { get; set; }         // Odenen Tutar
    public string InstallmentLink { get; set; }     // Taksit Baglanti
}
