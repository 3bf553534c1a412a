/*
 * MediatR request answered with a Response<GetInstallmentInvoiceCancelLinesResponse>; it carries a
 * nullable invoice id initialized to -1 and an optional CalculateUnitPriceFromAmount flag
 * initialized to false.
 */
using System.ComponentModel.DataAnnotations;
using ZensaRo.Application.Models;
using MediatR;
using Swashbuckle.AspNetCore.Annotations;

namespace ZensaRo.Application.Features.Invoice.InstallmentInvoiceCancelGetPen;

public class GetInstallmentInvoiceCancelLinesRequest : IRequest<Response<GetInstallmentInvoiceCancelLinesResponse>>
{
    [Required]
    [SwaggerSchema("Fatura ID", Nullable = false)]
    public required int? InvoiceId { get; set; } = -1;
    [SwaggerSchema("TutardanBirimFiyatHesapla", Nullable = true)]
    public bool? CalculateUnitPriceFromAmount { get; set; } = false;
}
