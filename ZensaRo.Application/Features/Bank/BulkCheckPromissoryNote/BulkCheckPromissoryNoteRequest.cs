/*
 * Carries the input for creating a batch of installment notes. Quantity notes are created, all
 * sharing the same DueDate, Amount, SerialNumber, Description1 and customer. DocumentType becomes
 * both each note's IslemTuru and its account movement type. DueDate must be set whenever Quantity
 * is positive, or the handler fails.
 */
using ZensaRo.Application.Models;
using MediatR;
using Swashbuckle.AspNetCore.Annotations;

namespace ZensaRo.Application.Features.Bank.BulkCheckPromissoryNote;

public class BulkCheckPromissoryNoteRequest : IRequest<Response<BulkCheckPromissoryNoteResponse>>
{
    [SwaggerSchema("EvrakTuru",  Nullable = false)]
    public string DocumentType { get; set; }
    
    [SwaggerSchema("Vade tarihi",  Nullable = false)]
    public DateTime? DueDate { get; set; }
    
    [SwaggerSchema("SeriNo",  Nullable = false)]
    public string SerialNumber { get; set; }
    
    /// <summary>
    /// Only the exact text TekSenet changes behaviour; the default CokluSenet and any other text
    /// are treated alike.
    /// </summary>
    [SwaggerSchema("secim ( TekSenet , CokluSenet ) ",  Nullable = false)]
    public string Chose { get; set; } = "CokluSenet";
    
    [SwaggerSchema("CariID",  Nullable = false)]
    public int? CustomerID { get; set; } 
    
    [SwaggerSchema("CariAdi",  Nullable = false)]
    public string CustomerName { get; set; }
    
    [SwaggerSchema("AC",  Nullable = false)]
    public string AC { get; set; }
    
    [SwaggerSchema("Aciklama1",  Nullable = false)]
    public string Description1 { get; set; } 
    
    [SwaggerSchema("Tutar",  Nullable = false)]
    public decimal? Amount { get; set; }
    
    [SwaggerSchema("KesideYeri", Nullable = false)]
    public string IncisionLocation { get; set; }
    
    /// <summary>
    /// If this is null, zero or negative, no notes are created, and the request still reports
    /// success.
    /// </summary>
    [SwaggerSchema("Adet",  Nullable = false)]
    public int? Quantity { get; set; }
}
