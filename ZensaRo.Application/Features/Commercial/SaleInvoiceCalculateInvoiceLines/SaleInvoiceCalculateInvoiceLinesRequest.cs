/*
 * Defines the MediatR request that asks for one invoice line to be calculated and answered with a
 * SaleInvoiceCalculateInvoiceLinesResponse.
 */
using MediatR;

namespace ZensaRo.Application.Features.Commercial.SaleInvoiceCalculateInvoiceLines;

/// <summary>
/// Satir is non-nullable but starts as null!, so the sender must always set it. HesapIslemParamF
/// and FaturaOrtaRow start as empty objects, while FatParams may stay null.
/// </summary>
public class SaleInvoiceCalculateInvoiceLinesRequest : IRequest<SaleInvoiceCalculateInvoiceLinesResponse>
{
    /// <summary>
    /// Hesaplama edilecek fatura satiri - Netsis DataRow olarak geliyor
    /// </summary>
    public SatirCalculationDto Satir { get; set; } = null!;

    /// <summary>
    /// hesapIslemleri82 - hesap servisine gonderilen stok/hesap grubu bilgisi
    /// </summary>
    public HesapIslemParametreleriDto HesapIslemParamF { get; set; } = new();

    /// <summary>
    /// p_FaturaHesapIslemleriParameteleriBelirle - fatura parametreleri tablosu
    /// </summary>
    public FaturaHesapIslemleriParametersDto? FatParams { get; set; }

    /// <summary>
    /// Fatura orta row (AMBARLAR) - fatunidegis True oldugunda koordinator alanlari atamalari icin
    /// </summary>
    public FaturaOrtaRowDto FaturaOrtaRow { get; set; } = new();
}
