/*
 * Defines the request for registering an invoice-like document, its result and its validator. The
 * request carries the header: document kind and number, dates, party and delivery details, six
 * notes, currency and tax amounts, sales representative and posting flags. It also carries two
 * lists of stock lines. Because it implements IRequest, MediatR routes it to a handler that
 * answers with Models.Response wrapping InvoiceRegistrationProcessingResponse. The Swagger
 * descriptions list the accepted FaturaTipi and FaturaTuru values, but nothing here checks
 * incoming strings against those lists.
 */
using FluentValidation;
using MediatR;
using Swashbuckle.AspNetCore.Annotations;
using System.ComponentModel.DataAnnotations;
namespace ZensaRo.Application.Features.Invoice.InvoiceRegistrationProcessing;
public partial class InvoiceRegistrationProcessingRequest : IRequest<Models.Response<InvoiceRegistrationProcessingResponse>>
{
    /// <summary>
    /// FaturaTipi, FaturaTuru and FaturaNo have the C# required modifier as well as [Required].
    /// Code that builds this request with an object initializer must set all three or it will not
    /// compile. The other [Required] properties have defaults, so they can be left out there.
    /// </summary>
    [Required]
    [SwaggerSchema(Nullable = false, Description = "Fatura Tipi ( SatisFaturasi - AlisFaturasi - SatisIrsaliyesi - AlisIrsaliyesi - AlinanSiparis " +
        "- VerilenSiparis - Talep - Teklif - AmbarGiris - AmbarCikis )")]
    public required string FaturaTipi { get; set; }

    [Required]
    [SwaggerSchema(Nullable = false, Description = "Fatura Turu ( Fatura - Irsaliye - Siparis - Talep - Teklif - TalepTeklif - AmbarGiris - Ambarcikis - Ambargiriscikis )")]
    public required string FaturaTuru { get; set; }


    [Required]
    [SwaggerSchema(Nullable = false, Description = "Fatura No")]
    public required string FaturaNo { get; set; }


    /// <summary>
    /// DateTime.Now is read when the request object is built. An omitted FaturaTarihi or VadeTarihi
    /// therefore becomes the server's local time at that moment, including the time of day.
    /// </summary>
    [Required]
    [SwaggerSchema(Nullable = false, Description = "Fatura Tarihi")]
    public DateTime FaturaTarihi { get; set; } = DateTime.Now;

    [SwaggerSchema(Nullable = true, Description = "Fatura Saati")]
    public string? FaturaSaati { get; set; }

    [Required]
    [SwaggerSchema(Nullable = false, Description = "Vade Tarihi")]
    public DateTime VadeTarihi { get; set; } = DateTime.Now;

    /// <summary>
    /// AK holds a single character and becomes 'B' when the caller does not send it.
    /// </summary>
    [SwaggerSchema(Nullable = false, Description = "Borç / Alacak Hareketi AK (Alacak = 1) (Borç = 0)")]
    public char AK { get; set; }
     = 'B';

    /// <summary>
    /// Under DataAnnotations validation, [Required] rejects null and, by default, empty strings.
    /// The string.Empty defaults on these properties therefore do not satisfy it when that
    /// validation runs.
    /// </summary>
    [Required]
    [SwaggerSchema(Nullable = false, Description = "Grup")]
    public string GrupKod { get; set; } = string.Empty;

    [Required]
    [SwaggerSchema(Nullable = false, Description = "Grup 2")]
    public string GrupKod2 { get; set; } = string.Empty;

    [Required]
    [SwaggerSchema(Nullable = false, Description = "Grup")]
    public string GrupIsim { get; set; } = string.Empty;

    [Required]
    [SwaggerSchema(Nullable = false, Description = "Grup 2")]
    public string GrupIsim2 { get; set; } = string.Empty;

    [Required]
    [SwaggerSchema(Nullable = false, Description = "Muhasebelestirilmis")]
    public bool Muhasebelestirilmis { get; set; }


    [Required]
    [SwaggerSchema(Nullable = false, Description = "Faturasi Kesilmis")]
    public bool FaturasiKesilmis { get; set; }

    [Required]
    [SwaggerSchema(Nullable = false, Description = "Faturasi İptal")]
    public bool FaturasiIptal { get; set; }

    [Required]
    [SwaggerSchema(Nullable = false, Description = "Cari Hareketine Islensin")]
    public bool CariHareketineIslensin { get; set; }

    [Required]
    [SwaggerSchema(Nullable = false, Description = "Stok Hareketine Islensin")]
    public bool StokHareketineIslensin { get; set; }

    [Required]
    [SwaggerSchema(Nullable = false, Description = "Cari ID")]
    public int CariID { get; set; }

    [Required]
    [SwaggerSchema(Nullable = false, Description = "Cari Kod")]
    public string CariKod { get; set; } = string.Empty;

    [Required]
    [SwaggerSchema(Nullable = false, Description = "Cari Isim")]
    public string CariIsim { get; set; } = string.Empty;

    [Required]
    [SwaggerSchema(Nullable = false, Description = "Cari Adres")]
    public string CariAdres { get; set; } = string.Empty;

    [Required]
    [SwaggerSchema(Nullable = false, Description = "Cari Vergi Dairesi")]
    public string CariVergiDairesi { get; set; } = string.Empty;

    [Required]
    [SwaggerSchema(Nullable = false, Description = "Cari Vergi Numarasi")]
    public string CariVergiNumarasi { get; set; } = string.Empty;

    [Required]
    [SwaggerSchema(Nullable = false, Description = "Cari Telefon")]
    public string CariTelefon { get; set; } = string.Empty;

    [Required]
    [SwaggerSchema(Nullable = false, Description = "Cari Cep Telefonu")]
    public string CariCepTelefonu { get; set; } = string.Empty;

    [Required]
    [SwaggerSchema(Nullable = false, Description = "Cari Ilce")]
    public string CariIlce { get; set; } = string.Empty;

    [Required]
    [SwaggerSchema(Nullable = false, Description = "Cari Il")]
    public string CariIl { get; set; } = string.Empty;

    [Required]
    [SwaggerSchema(Nullable = false, Description = "Cari Ulke")]
    public string CariUlke { get; set; } = string.Empty;

    [Required]
    [SwaggerSchema(Nullable = false, Description = "Cari Bolge")]
    public string CariBolge { get; set; } = string.Empty;


    [Required]
    [SwaggerSchema(Nullable = false, Description = "Teslim Cari Kod")]
    public string TeslimCariKod { get; set; } = string.Empty;

    [Required]
    [SwaggerSchema(Nullable = false, Description = "Teslim Cari Isim")]
    public string TeslimCariIsim { get; set; } = string.Empty;

    [Required]
    [SwaggerSchema(Nullable = false, Description = "Teslim Cari Adres")]
    public string TeslimCariAdres { get; set; } = string.Empty;

    [Required]
    [SwaggerSchema(Nullable = false, Description = "Teslim Cari Ilce")]
    public string TeslimCariIlce { get; set; } = string.Empty;

    [Required]
    [SwaggerSchema(Nullable = false, Description = "Teslim Cari Il")]
    public string TeslimCariIl { get; set; } = string.Empty;

    [Required]
    [SwaggerSchema(Nullable = false, Description = "Teslim Cari Ulke")]
    public string TeslimCariUlke { get; set; } = string.Empty;

    [Required]
    [SwaggerSchema(Nullable = false, Description = "Teslim Cari Telefon")]
    public string TeslimCariTelefon { get; set; } = string.Empty;

    [Required]
    [SwaggerSchema(Nullable = false, Description = "Teslim Cari Cep Telefonu")]
    public string TeslimCariCepTelefonu { get; set; } = string.Empty;

    /// <summary>
    /// Aciklama1 to Aciklama6 are nullable strings with no default, so an omitted note stays null.
    /// [Required] flags that null under DataAnnotations validation.
    /// </summary>
    [Required]
    [SwaggerSchema(Nullable = false, Description = "Açıklama 1")]
    public string? Aciklama1 { get; set; }

    [Required]
    [SwaggerSchema(Nullable = false, Description = "Açıklama 2")]
    public string? Aciklama2 { get; set; }

    [Required]
    [SwaggerSchema(Nullable = false, Description = "Açıklama 3")]
    public string? Aciklama3 { get; set; }

    [Required]
    [SwaggerSchema(Nullable = false, Description = "Açıklama 4")]
    public string? Aciklama4 { get; set; }

    [Required]
    [SwaggerSchema(Nullable = false, Description = "Açıklama 5")]
    public string? Aciklama5 { get; set; }

    [Required]
    [SwaggerSchema(Nullable = false, Description = "Açıklama 6")]
    public string? Aciklama6 { get; set; }

    /// <summary>
    /// Starts as an empty list rather than null, so code can enumerate or add to it without a null
    /// check. [Required] on a list rejects only null, so an empty list passes.
    /// </summary>
    [Required]
    [SwaggerSchema(Nullable = false, Description = "Satirlar")]
    public List<InvoiceRegistrationProcessingLine> lines { get; set; } = new List<InvoiceRegistrationProcessingLine>();



    [Required]
    [SwaggerSchema(Nullable = false, Description = "Dovizli")]
    public bool Dovizli { get; set; }



    /// <summary>
    /// DovizTutar, DovizVarsayilanKur and OtvTutari default to 0 when omitted. A missing value then
    /// looks the same as an explicit zero.
    /// </summary>
    [Required]
    [SwaggerSchema(Nullable = false, Description = "Döviz Tutar")]
    public decimal DovizTutar { get; set; } = 0;

    [Required]
    [SwaggerSchema(Nullable = false, Description = "Döviz Kod")]
    public string DovizKod { get; set; } = string.Empty;

    /// <summary>
    /// Uses the same InvoiceRegistrationProcessingLine shape as lines, so each deduction entry
    /// carries a stock id, an order and a quantity. Like lines, it starts empty.
    /// </summary>
    [Required]
    [SwaggerSchema(Nullable = false, Description = "Ek Keseintiler")]
    public List<InvoiceRegistrationProcessingLine> EkKesintiler { get; set; } = new List<InvoiceRegistrationProcessingLine>();

    [Required]
    [SwaggerSchema(Nullable = false, Description = "Döviz Varsayılan ID")]
    public int DovizVarsayilanID { get; set; }



    [Required]
    [SwaggerSchema(Nullable = false, Description = "Döviz Varsayılan Kodu")]
    public decimal DovizVarsayilanKur { get; set; } = 0;

    [Required]
    [SwaggerSchema(Nullable = false, Description = "OTV Tutarı ")]
    public decimal OtvTutari { get; set; } = 0;

    [Required]
    [SwaggerSchema(Nullable = false, Description = "PlasiyerKod")]
    public string PlasiyerKod { get; set; } = string.Empty;

    [Required]
    [SwaggerSchema(Nullable = false, Description = "PlasiyerIsim")]
    public string PlasiyerIsim { get; set; } = string.Empty;

    [Required]
    [SwaggerSchema(Nullable = false, Description = "Cari Doviz Harekete Isle")]
    public bool CariDovizHareketineIsle { get; set; }

}
/// <summary>
/// Declares no FluentValidation rules. The request's constraints come only from its attributes and
/// required modifiers.
/// </summary>
public class InvoiceRegistrationProcessingRequestValidator : AbstractValidator<InvoiceRegistrationProcessingRequest>
{
    public InvoiceRegistrationProcessingRequestValidator()
    {

    }
}
/// <summary>
/// Returned inside the Response after registration, carrying the invoice id and a list of line
/// entries.
/// </summary>
public class InvoiceRegistrationProcessingResponse
{
    public int InvoiceId { get; set; }

    /// <summary>
    /// Has no initializer, so it stays null unless the code that builds the response assigns it.
    /// </summary>
    public List<InvoiceRegistrationProcessingLine> invoiceRegistrationProcessingLines { get; set; }
}

/// <summary>
/// One stock line with StockTransactionId, MyOrder, StockId and Quantity. The same shape serves
/// request lines, extra deductions and response lines.
/// </summary>
public class InvoiceRegistrationProcessingLine
{
    public int StockTransactionId { get; set; }
    public int MyOrder { get; set; }

    public int StockId { get; set; }

    public decimal Quantity { get; set; }

}
